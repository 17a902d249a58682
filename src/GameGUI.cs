/*
 * Keeps the state of one game: static fields that other scripts read and set (the selection, the
 * effect objects, pause, win and counters) and this instance's score. Awake finds the effect
 * objects by name, hides them and resets the statics for a new board, so those objects must
 * already be active in the scene. Each Update hides the suit effect pairs whose second has passed.
 * The 2d methods judge which tiles are open, whether two open tiles share a name and how the tiles
 * are dealt new places, and the game is won when no active tile is left.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game scene's controller: the selection, the effects, the score and the board rules that
/// TilesScript asks about.
/// </summary>
public class GameGUI : MonoBehaviour {
	/// <summary>
	/// Set by each Awake, so it names the last GameGUI to wake.
	/// </summary>
	public static GameGUI gameGui;
	// Chapters 1 to 5 are played flat in GameScene, 6 and above in GameScene3D.
	public static int globalChapter = 1;

	public static GameObject selectedtile;
	public static GameObject selectedeffect;
	public static GameObject selectedeffect2;

	// Each suit's pair of effects, shown at both matched tiles in the 3D chapters.
	public static GameObject bamboohideeffect1;
	public static GameObject bamboohideeffect2;
	public static GameObject characterhideeffect1;
	public static GameObject characterhideeffect2;
	public static GameObject circlehideeffect1;
	public static GameObject circlehideeffect2;
	public static GameObject dragonhideeffect1;
	public static GameObject dragonhideeffect2;
	public static bool showingBambooEffect;
	public static bool showingCharacterEffect;
	public static bool showingCircleEffect;
	public static bool showingDragonEffect;
	public static float hideBambooDelayTime;
	public static float hideCharacterDelayTime;
	public static float hideCircleDelayTime;
	public static float hideDragonDelayTime;

	public static bool gamePaused;
	public static bool gameFinished;
	public static bool showWin;
	public static int sleepingCounter;
	public static string lastTileMatched;
	public static int greenDragonCounter;
	public static int redDragonCounter;
	public static int blackDragonCounter;
	public static int bambooCounter;
	public static int circleCounter;
	public static bool bambooFlushAchieve;
	public static bool circleFlushAchieve;

	public GameObject sleepEffect;
	public GameObject bambooEffect;
	public GameObject dragonEffect;
	public GameObject characterEffect;
	public GameObject circleEffect;
	public GameObject refreshEffect;
	public SpriteText scoreText;

	// Pairs matched.
	public int score;
	private float doubleClickTimer;
	private List<GameObject> openTiles = new List<GameObject> ();

	void Awake () {
		gameGui = this;

		// Find sees only active objects, so each effect is found here once and, once hidden,
		// cannot be found by name again. An effect that is missing makes SetActive throw.
		selectedeffect = findHiddenEffect ("selectedeffect");
		selectedeffect2 = findHiddenEffect ("selectedeffect2");
		bamboohideeffect1 = findHiddenEffect ("bamboohideeffect1");
		bamboohideeffect2 = findHiddenEffect ("bamboohideeffect2");
		characterhideeffect1 = findHiddenEffect ("characterhideeffect1");
		characterhideeffect2 = findHiddenEffect ("characterhideeffect2");
		circlehideeffect1 = findHiddenEffect ("circlehideeffect1");
		circlehideeffect2 = findHiddenEffect ("circlehideeffect2");
		dragonhideeffect1 = findHiddenEffect ("dragonhideeffect1");
		dragonhideeffect2 = findHiddenEffect ("dragonhideeffect2");

		selectedtile = null;
		// Static fields outlive the object, so without this a second board would start with the
		// last one's selection and flags.
		showingBambooEffect = showingCharacterEffect = showingCircleEffect = showingDragonEffect = false;
		gamePaused = gameFinished = showWin = false;
		sleepingCounter = 0;
		lastTileMatched = string.Empty;
		greenDragonCounter = redDragonCounter = blackDragonCounter = 0;
		// The flush runs are matched in order from 1 to 9.
		bambooCounter = circleCounter = 1;
		bambooFlushAchieve = circleFlushAchieve = false;
		score = 0;
	}

	static GameObject findHiddenEffect (string effectName) {
		GameObject effect = GameObject.Find (effectName);
		effect.SetActive (false);
		return effect;
	}

	void Update () {
		hideAfterDelay (ref showingBambooEffect, ref hideBambooDelayTime, bamboohideeffect1, bamboohideeffect2);
		hideAfterDelay (ref showingCharacterEffect, ref hideCharacterDelayTime, characterhideeffect1, characterhideeffect2);
		hideAfterDelay (ref showingCircleEffect, ref hideCircleDelayTime, circlehideeffect1, circlehideeffect2);
		hideAfterDelay (ref showingDragonEffect, ref hideDragonDelayTime, dragonhideeffect1, dragonhideeffect2);
	}

	// A pair of hide effects stays one second, then hides itself.
	static void hideAfterDelay (ref bool showing, ref float delayTime, GameObject effect1, GameObject effect2) {
		// delayTime is not zeroed here, so whoever shows a pair must reset it, or the pair hides
		// on the next frame. At 0.02 s a frame, a pair hides after about 50 frames.
		if (showing) {
			delayTime += Time.deltaTime;
			if (delayTime >= 1f) {
				effect1.SetActive (false);
				effect2.SetActive (false);
				showing = false;
			}
		}
	}

	/// <summary>
	/// A tile is open when no tile lies on it and its left or right side is free.
	/// </summary>
	public bool isTileOpen2d (GameObject tile) {
		// Only tiles in the same row matter. For a tile at row 2, column 3, depth 0, a tile at
		// 2,3,1 covers it. Tiles at 2,2,0 and 2,4,0 together close it, but either one alone leaves
		// it open. The tile itself matches none of the tests.
		TilesScript t = tile.GetComponent<TilesScript> ();
		bool leftFree = true;
		bool rightFree = true;
		foreach (TilesScript other in FindObjectsOfType<TilesScript> ()) {
			if (other.row != t.row) {
				continue;
			}
			if (other.column == t.column && other.depth == t.depth + 1) {
				return false;
			}
			if (other.depth == t.depth && other.column == t.column - 1) {
				leftFree = false;
			}
			if (other.depth == t.depth && other.column == t.column + 1) {
				rightFree = false;
			}
		}
		return leftFree || rightFree;
	}

	public void setupOpenTilesArray2d () {
		// A snapshot: after tiles are removed or moved, it must be rebuilt before
		// anyOpenTileHasAnOpenMatch2d, which reads only this list.
		openTiles = FindObjectsOfType<TilesScript> ().Select (t => t.gameObject).Where (isTileOpen2d).ToList ();
	}

	public bool anyOpenTileHasAnOpenMatch2d () {
		// Tiles match by object name, so this is true when two open tiles share one.
		return openTiles.GroupBy (t => t.name).Any (g => g.Count () > 1);
	}

	/// <summary>
	/// Deals the places of the tiles left (row, column, depth and position) out among them anew.
	/// </summary>
	public void reshuffleTilePositions2d () {
		TilesScript[] tiles = FindObjectsOfType<TilesScript> ();
		// Places are read before any tile moves, and each draw removes its place, so every place
		// is dealt once and the tiles get a permutation of them. openTiles is not rebuilt here.
		var places = tiles.Select (t => new { t.row, t.column, t.depth, t.transform.position }).ToList ();
		foreach (TilesScript tile in tiles) {
			var place = places[Random.Range (0, places.Count)];
			places.Remove (place);
			tile.row = place.row;
			tile.column = place.column;
			tile.depth = place.depth;
			tile.transform.position = place.position;
		}
	}

	/// <summary>
	/// The text changes only when a score text was given.
	/// </summary>
	public void updateScore () {
		score += 1;
		if (scoreText != null) {
			scoreText.text = score.ToString ();
		}
	}

	public void checkPuzzleTilesWon () {
		checkPuzzleTilesWon2d ();
	}

	public void checkPuzzleTilesWon2d () {
		// FindObjectsOfType counts only active tiles, so inactive tiles left in the scene do not
		// stop the win.
		if (FindObjectsOfType<TilesScript> ().Length == 0) {
			showWin = true;
			gameFinished = true;
		}
	}

	public void resetDoubleClickTimer () {
		doubleClickTimer = 0f;
	}
}
