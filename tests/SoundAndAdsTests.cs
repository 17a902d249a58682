/*
 * Tests that sound clips play through one shared audio source found by name, that a stored SoundOn
 * of 1 leaves the clip loaded but silent, and that only the free build sets the ad key, shows
 * banner and interstitial ads, and quits on Escape. The sound tests begin from Host.Reset; the ad
 * test clears the key itself instead.
 */
using com.amazon.mas.cpt.ads;
using UnityEngine;
using Xunit;

public class SoundAndAdsTests {
	/// <summary>
	/// The source is looked up on every call so a test can check that later plays reuse the same
	/// component.
	/// </summary>
	static AudioSource Audio () {
		return GameObject.Find ("SoundEffect").GetComponent<AudioSource> ();
	}

	[Fact]
	public void PlayLoadsTheClipOnTheSharedSourceAndStopSilencesIt () {
		Host.Reset ();
		SoundEffect.Play (Sound.click1);
		AudioSource audio = Audio ();
		Assert.Equal ("click 1", audio.clip.name);
		// Each clip carries its own volume: 0.5 for this click and 0.6 for the rooster below.
		Assert.Equal (0.5f, audio.volume);
		Assert.True (audio.isPlaying);

		SoundEffect.Play (Sound.rooster);
		Assert.Same (audio, Audio ());
		Assert.Equal ("rooster", audio.clip.name);
		Assert.Equal (0.6f, audio.volume);
		SoundEffect.Stop ();
		Assert.False (audio.isPlaying);
	}

	[Fact]
	public void SoundOnOneMutes () {
		Host.Reset ();
		// A stored value of 1 mutes, so the clip is still assigned but never starts playing.
		PlayerPrefs.SetInt ("SoundOn", 1);
		SoundEffect.Play (Sound.cow);
		Assert.Equal ("cow", Audio ().clip.name);
		Assert.False (Audio ().isPlaying);
	}

	[Fact]
	public void TheFreeAmazonBuildShowsAdsAndEscapeQuits () {
		AmazonMobileAdsImpl ads = AmazonMobileAdsImpl.Instance;
		// The key is cleared first so the asserts show which build sets it: the paid load leaves
		// it null and the free load fills it.
		ads.applicationKey = null;
		GamePlay.version = Version.paid;
		Board.Load (new string[0], 1);
		Host.RunFrame ();
		Assert.Null (ads.applicationKey);
		GamePlay.version = Version.free;
		Board.Load (new string[0], 1);
		Host.RunFrame ();
		Assert.Equal ("YOUR_AMAZON_APP_KEY", ads.applicationKey);

		AmazonAds.DisplayFloatingAd ();
		Assert.True (ads.bannerShown);
		Assert.Equal ((Dock.BOTTOM, HorizontalAlign.CENTER, AdFit.FIT_AD_SIZE), (ads.bannerPlacement.Dock, ads.bannerPlacement.HorizontalAlign, ads.bannerPlacement.AdFit));
		AmazonAds.CreateInterstitialAd ();
		Assert.True (AmazonAds.LoadAd ());
		AmazonAds.ShowAd ();
		Assert.True (ads.interstitialShown);

		// Both flags start true so the asserts show that EnableTesting turns them off.
		ads.testing = ads.logging = true;
		GameObject.Find ("AmazonAds").GetComponent<AmazonAds> ().EnableTesting ();
		Assert.False (ads.testing);
		Assert.False (ads.logging);

		Host.PressKey (KeyCode.Escape);
		Host.RunFrame ();
		Assert.True (Host.quitRequested);
	}
}
