/*
 * Plays one-shot game sound effects through a single AudioSource on a persistent object named
 * SoundEffect, created from a Resources prefab the first time Instance finds none in the scene.
 * Callers use the static Play with a Sound value. Play stops whatever the shared source is
 * playing, then starts the matching coroutine on the instance. That coroutine loads a clip from
 * Resources/Audio, resets the source through setAudioDefaults, and plays it unless isMute is set.
 * Because every effect reuses one source, starting a new effect cuts off the previous one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;



public class SoundEffect: MonoBehaviour {
	/// <summary>
	/// Shared by all calls: Play returns it, and every effect coroutine waits this many seconds
	/// after starting its clip.
	/// </summary>
	static float timeOfSound;
	/// <summary>
	/// The one AudioSource every effect plays through. Instance fills it from the prefab's own
	/// AudioSource when it creates the object, and setAudioDefaults and the coroutines reconfigure
	/// it before each play.
	/// </summary>
	public AudioSource _audio;
	/// <summary>
	/// When true, effects still load their clip and reset the source but skip Play. It becomes true
	/// when the stored SoundOn preference equals 1, and false under the default of 0.
	/// </summary>
	public static bool isMute = false;
	/// <summary>
	/// Cached component, assigned only in the branch of Instance that creates the object.
	/// </summary>
	static SoundEffect instance;
	public static SoundEffect Instance {
		get {
			// Each access searches the scene by name, so the object's name must stay exactly
			// SoundEffect. Play reads Instance many times per call and repeats this search each
			// time.
			GameObject effectCon = GameObject.Find("SoundEffect");
			if(effectCon == null)
			{
				isMute = PlayerPrefs.GetInt("SoundOn", 0)==1;
				// Loads the SoundEffect prefab from a Resources folder; the cast expects that
				// asset to be a GameObject.
				effectCon = (GameObject)Object.Instantiate(Resources.Load("SoundEffect"));
				// Instantiate gives the copy a (Clone) suffix, so it is renamed to match the Find
				// above on later accesses.
				effectCon.name = "SoundEffect";
				effectCon.transform.localPosition = new Vector3 (0, 0, 0);
				
				instance = effectCon.GetComponent<SoundEffect>();
				instance._audio = effectCon.GetComponent<AudioSource>();
				// Keeps the object, and with it the cached component and source, alive across
				// scene loads, so later Find calls keep locating it instead of creating another
				// copy.
				DontDestroyOnLoad(instance.gameObject);
			}
			// When an object named SoundEffect already existed, this returns the value cached
			// earlier without reading the found object's component.
			return instance;
		}
	}



	void Awake() {
		
		// Instantiate wakes the new object immediately, so this rereads the same preference the
		// getter just read; it also covers a copy that wakes without going through the getter.
		isMute = PlayerPrefs.GetInt("SoundOn", 0)==1;
	}
	
	// Update is called once per frame
	void Update () {

	}
	/// <summary>
	/// Returns the shared timeOfSound, not the length of the chosen clip.
	/// </summary>
	public static float Play(Sound soundName)
	{

		
		
		if(Instance != null)
		{

			if(Instance != null &&  Instance._audio!= null)
			{
				// Stopping first makes the new clip replace the old one on the single source
				// rather than play over it.
				Instance._audio.Stop();
			}
			// StartCoroutine runs each coroutine up to its first yield before returning, so the
			// clip is already assigned and playing when Play returns. A Sound value with no case
			// here starts nothing, even though the current sound has already been stopped.
			switch (soundName) {
			case Sound.click:
				Instance.StartCoroutine(Instance.Click ());
				break;
			case Sound.bamboo:
				Instance.StartCoroutine (Instance.Bamboo ());
				break;
			case Sound.circle:
				Instance.StartCoroutine (Instance.Circle ());
				break;
			case Sound.greendragon:
				Instance.StartCoroutine (Instance.GreenDragon ());
				break;
			case Sound.reddragon:
				Instance.StartCoroutine (Instance.RedDragon ());
				break;
			case Sound.whitedragon:
				Instance.StartCoroutine (Instance.WhiteDragon ());
				break;
			case Sound.badtile:
				Instance.StartCoroutine (Instance.BadTile ());
				break;
			case Sound.endgame:
				Instance.StartCoroutine (Instance.EndGame ());
				break;
			case Sound.character:
				Instance.StartCoroutine (Instance.Character ());
				break;
			case Sound.season:
				Instance.StartCoroutine (Instance.Season ());
				break;
			case Sound.wind:
				Instance.StartCoroutine (Instance.Wind ());
				break;
			case Sound.win1:
				Instance.StartCoroutine (Instance.Win1 ());
				break;
			case Sound.win2:
				Instance.StartCoroutine (Instance.Win2 ());
				break;
			case Sound.fail1:
				Instance.StartCoroutine (Instance.Fail1 ());
				break;
			case Sound.fail2:
				Instance.StartCoroutine (Instance.Fail2 ());
				break;
			case Sound.sleeping:
				Instance.StartCoroutine (Instance.Sleeping());
				break;
			case Sound.refresh:
				Instance.StartCoroutine (Instance.Refresh());
				break;
			case Sound.openworld:
				Instance.StartCoroutine (Instance.OpenWorld());
				break;
			case Sound.click1:
				Instance.StartCoroutine (Instance.Click1());
				break;
			case Sound.dog:
				Instance.StartCoroutine (Instance.Dog());
				break;
			case Sound.cat:
				Instance.StartCoroutine (Instance.Cat());
				break;
			case Sound.rabbit:
				Instance.StartCoroutine (Instance.Rabbit());
				break;
			case Sound.chicken:
				Instance.StartCoroutine (Instance.Chicken());
				break;
			case Sound.duck:
				Instance.StartCoroutine (Instance.Duck());
				break;
			case Sound.horse:
				Instance.StartCoroutine (Instance.Horse());
				break;
			case Sound.cow:
				Instance.StartCoroutine (Instance.Cow());
				break;
			case Sound.pig:
				Instance.StartCoroutine (Instance.Pig());
				break;
			case Sound.goat:
				Instance.StartCoroutine (Instance.Goat());
				break;
			case Sound.sheep:
				Instance.StartCoroutine (Instance.Sheep());
				break;
			case Sound.turkey:
				Instance.StartCoroutine (Instance.Turkey());
				break;
			case Sound.bull:
				Instance.StartCoroutine (Instance.Bull());
				break;
			case Sound.chick:
				Instance.StartCoroutine (Instance.Chick());
				break;
			case Sound.rooster:
				Instance.StartCoroutine (Instance.Rooster());
				break;
			case Sound.farmer:
				Instance.StartCoroutine (Instance.Farmer());
				break;
			case Sound.tractor:
				Instance.StartCoroutine (Instance.Tractor());
				break;

			case Sound.othermatch:
				Instance.StartCoroutine (Instance.OtherMatch());
				break;
			}






				
		}
		return timeOfSound;

	}
	/// <summary>
	/// Silences whatever effect is playing; the coroutine that started it just finishes its wait.
	/// </summary>
	public static void Stop()
	{
		if(Instance != null &&  Instance._audio!= null)
		{
			Instance._audio.Stop();
		}
	}

	/// <summary>
	/// Puts the shared source back into a known state before each effect, since an earlier effect
	/// may have changed it. It turns looping off and sets volume 0.6, fully 2D sound with
	/// spatialBlend 0, and no Doppler. It also sets ignoreListenerVolume, so the listener's global
	/// volume does not scale effects.
	/// </summary>
	public  void setAudioDefaults()
	{
		_audio.loop = false;
		_audio.volume = 0.6f;
		_audio.bypassEffects = false;
		_audio.ignoreListenerVolume = true;
		_audio.dopplerLevel = 0f;
		_audio.rolloffMode = AudioRolloffMode.Linear;
		_audio.velocityUpdateMode = AudioVelocityUpdateMode.Fixed;
		_audio.spatialBlend = 0.0f;
	}
	
	/// <summary>
	/// Pattern shared by every effect below: assign the clip, reset the source, adjust, play unless
	/// muted, then wait. Click lowers the volume after setAudioDefaults; swapping those two lines
	/// would leave it at 0.6.
	/// </summary>
	IEnumerator Click () {
		_audio.clip = (AudioClip)Resources.Load("Audio/click");

		setAudioDefaults();
		_audio.volume = 0.5f;
		if(!isMute)
		{
			_audio.Play();
		}
		// Nothing follows this wait, so it only delays the end of the coroutine and holds back no
		// other code.
		yield return new WaitForSeconds(timeOfSound);
	}
	IEnumerator Click1 () {
		// The resource path contains a space and must match the asset name exactly; Resources.Load
		// returns null for a missing asset, which leaves the source with no clip.
		_audio.clip = (AudioClip)Resources.Load("Audio/click 1");

		setAudioDefaults();
		_audio.volume = 0.5f;
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}
	/// <summary>
	/// Tile sounds keep the 0.6 volume from setAudioDefaults, unlike the two click sounds.
	/// </summary>
	IEnumerator Bamboo () {
		_audio.clip = (AudioClip)Resources.Load("Audio/bamboo-tile");
		
		setAudioDefaults();

		// Muted or not, the clip stays assigned to the source.
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}
	IEnumerator Circle () {
		_audio.clip = (AudioClip)Resources.Load("Audio/circle-tile");
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}
	IEnumerator Character () {
		_audio.clip = (AudioClip)Resources.Load("Audio/character-tile");
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}

	IEnumerator Wind () {
		_audio.clip = (AudioClip)Resources.Load("Audio/wind");

		setAudioDefaults();

		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}
	IEnumerator Season () {
		_audio.clip = (AudioClip)Resources.Load("Audio/season-tile");
		

		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}
	IEnumerator GreenDragon () {
		_audio.clip = (AudioClip)Resources.Load("Audio/green-dragon");
		

		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}
	IEnumerator RedDragon () {
		_audio.clip = (AudioClip)Resources.Load("Audio/red-dragon");
		

		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}
	IEnumerator WhiteDragon () {
		_audio.clip = (AudioClip)Resources.Load("Audio/white-dragon");
		
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}
	IEnumerator BadTile () {
		_audio.clip = (AudioClip)Resources.Load("Audio/bad-tile");
		
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}
	IEnumerator EndGame () {
		_audio.clip = (AudioClip)Resources.Load("Audio/end-game");
		

		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}
	/// <summary>
	/// Win, fail and end-game sounds share the single source, so any later Play call cuts them off
	/// mid-clip.
	/// </summary>
	IEnumerator Win1 () {
		_audio.clip = (AudioClip)Resources.Load("Audio/win1");
		
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}

	IEnumerator Win2 () {
		_audio.clip = (AudioClip)Resources.Load("Audio/win2");
		
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}

	IEnumerator Fail1 () {
		_audio.clip = (AudioClip)Resources.Load("Audio/fail1");
		
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}

	IEnumerator Fail2 () {
		_audio.clip = (AudioClip)Resources.Load("Audio/fail2");
		
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}

	IEnumerator Sleeping () {
		_audio.clip = (AudioClip)Resources.Load("Audio/sleeping");
		
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}

	IEnumerator Refresh () {
		_audio.clip = (AudioClip)Resources.Load("Audio/refresh");
		
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}
	IEnumerator OpenWorld () {
		_audio.clip = (AudioClip)Resources.Load("Audio/openworld");
		
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}

	/// <summary>
	/// Animal effects follow the same pattern at the default volume.
	/// </summary>
	IEnumerator Dog () {
		_audio.clip = (AudioClip)Resources.Load("Audio/dog");
		
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}

	IEnumerator Cat () {
		_audio.clip = (AudioClip)Resources.Load("Audio/cat");
		
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}
	IEnumerator Rabbit () {
		_audio.clip = (AudioClip)Resources.Load("Audio/rabbit");
		
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}
	IEnumerator Chicken () {
		_audio.clip = (AudioClip)Resources.Load("Audio/chicken");
		
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}
	IEnumerator Duck () {
		_audio.clip = (AudioClip)Resources.Load("Audio/duck");
		
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}
	IEnumerator Horse () {
		_audio.clip = (AudioClip)Resources.Load("Audio/horse");
		
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}

	IEnumerator Cow () {
		_audio.clip = (AudioClip)Resources.Load("Audio/cow");
		
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}
	IEnumerator Pig () {
		_audio.clip = (AudioClip)Resources.Load("Audio/pig");
		
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}

	IEnumerator Goat () {
		_audio.clip = (AudioClip)Resources.Load("Audio/goat");
		
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}

	IEnumerator Sheep () {
		_audio.clip = (AudioClip)Resources.Load("Audio/sheep");
		
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}

	IEnumerator Turkey () {
		_audio.clip = (AudioClip)Resources.Load("Audio/turkey");
		
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}

	IEnumerator Bull () {
		_audio.clip = (AudioClip)Resources.Load("Audio/bull");
		
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}
	IEnumerator Chick () {
		_audio.clip = (AudioClip)Resources.Load("Audio/chick");
		
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}

	IEnumerator Farmer () {
		_audio.clip = (AudioClip)Resources.Load("Audio/farmer");
		
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}
	IEnumerator Tractor () {
		_audio.clip = (AudioClip)Resources.Load("Audio/tractor");
		
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}
	IEnumerator Rooster () {
		_audio.clip = (AudioClip)Resources.Load("Audio/rooster");
		
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}

	/// <summary>
	/// Adding an effect takes a Sound value, a case in Play and a coroutine like this one.
	/// </summary>
	IEnumerator OtherMatch () {
		_audio.clip = (AudioClip)Resources.Load("Audio/othermatch");
		
		
		setAudioDefaults();
		
		if(!isMute)
		{
			_audio.Play();
		}
		yield return new WaitForSeconds(timeOfSound);
	}

}
