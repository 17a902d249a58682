/*
 * Drives the tile-matching game through loaded boards, covering mouse clicks, joystick input,
 * matches, mismatches, covered tiles, reshuffles, flush counters, 3D cube tiles and pausing. Each
 * board line gives a name, then row, column and depth, and a repeated name is reached with a "#2"
 * suffix. Loading runs one frame so setup finishes before the first click. Parallel runs are off
 * because the tests read and set static fields on GameGUI and share the Host scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class TilesTests {
	/// <summary>
	/// Two horses side by side in row 0 and two pigs in row 1, all at depth 0, so each pair is open
	/// at the start.
	/// </summary>
	static readonly string[] twoPairs = { "tile_horse 0 0 0", "tile_horse 0 1 0", "tile_pig 1 0 0", "tile_pig 1 1 0" };

	static GameGUI Load (int chapter, params string[] lines) {
		GameGUI gameGui = Board.Load (lines, chapter);
		Host.RunFrame ();
		return gameGui;
	}

	/// <summary>
	/// A click sends the down message, then the up message, then runs a frame.
	/// </summary>
	static void Click (string name) {
		GameObject tile = Board.Tile (name);
		tile.SendMessage ("OnMouseDown");
		tile.SendMessage ("OnMouseUp");
		Host.RunFrame ();
	}

	internal static void AssertPlayed (string clip) {
		AudioSource audio = GameObject.Find ("SoundEffect").GetComponent<AudioSource> ();
		Assert.Equal (clip, audio.clip.name);
		Assert.True (audio.isPlaying);
	}

	/// <summary>
	/// Matches exact names, so spawned effects must be counted with their "(Clone)" suffix.
	/// </summary>
	static int Count (string name) {
		return Host.sceneObjects.Count (g => g.name == name);
	}

	[Fact]
	public void ClickingTwoOpenTilesOfOneNameMatchesThem () {
		GameGUI gameGui = Load (1, twoPairs);
		Click ("tile_horse");
		Assert.Same (Board.Tile ("tile_horse"), GameGUI.selectedtile);
		Assert.True (GameGUI.selectedeffect.activeSelf);
		// The marker takes the tile's x and y and sits at z -6.
		Assert.Equal (new Vector3 (0f, 0f, -6f), GameGUI.selectedeffect.transform.position);

		Click ("tile_horse#2");
		Assert.Null (Board.Tile ("tile_horse"));
		Assert.Null (GameGUI.selectedtile);
		Assert.Equal (2, Count ("characterEffect(Clone)"));
		AssertPlayed ("horse");
		Assert.Equal ("tile_horse", GameGUI.lastTileMatched);
		Assert.Equal (1, gameGui.score);
		Assert.Equal ("1", gameGui.scoreText.text);
		Assert.False (GameGUI.showWin);
	}

	[Fact]
	public void ClickingACoveredTileSleeps () {
		// The horses at depth 1 lie on the pig at row 0, column 0, so clicking that pig plays the
		// sleep effect and counts it instead of selecting.
		Load (1, "tile_pig 0 0 0", "tile_horse 0 0 1", "tile_horse 0 1 1", "tile_pig 0 1 0");
		Click ("tile_pig");
		AssertPlayed ("sleeping");
		Assert.Equal (1, Count ("sleepEffect(Clone)"));
		Assert.Equal (1, GameGUI.sleepingCounter);
		Assert.Null (GameGUI.selectedtile);
	}

	[Fact]
	public void ATileIsOpenWithNothingOnItAndOneSideFree () {
		// With a, b and c in one row, b has neighbours on both sides and is closed, while a and c
		// each have a free end. Tile d lies on e and closes it, and f is open because its right
		// side is free.
		GameGUI gameGui = Load (1, "a 0 0 0", "b 0 1 0", "c 0 2 0", "d 1 1 1", "e 1 1 0", "f 1 2 0");
		Assert.True (gameGui.isTileOpen2d (Board.Tile ("a")));
		Assert.False (gameGui.isTileOpen2d (Board.Tile ("b")));
		Assert.True (gameGui.isTileOpen2d (Board.Tile ("c")));
		Assert.True (gameGui.isTileOpen2d (Board.Tile ("d")));
		Assert.False (gameGui.isTileOpen2d (Board.Tile ("e")));
		Assert.True (gameGui.isTileOpen2d (Board.Tile ("f")));
	}

	[Fact]
	public void AMismatchPlaysTheBadTileAndMovesTheSelection () {
		Load (1, twoPairs);
		Click ("tile_horse");
		Click ("tile_pig");
		AssertPlayed ("bad-tile");
		Assert.Same (Board.Tile ("tile_pig"), GameGUI.selectedtile);
		Assert.NotNull (Board.Tile ("tile_horse"));
	}

	[Fact]
	public void AMatchLeavingNoOpenPairReshufflesTheRest () {
		// After the horses at both ends match, the open ends are a pig and a cow, so no open pair
		// is left. The reshuffle keeps columns 1 to 4 in place, with x equal to the column.
		Load (1, "tile_horse 0 0 0", "tile_pig 0 1 0", "tile_cow 0 2 0", "tile_pig 0 3 0", "tile_cow 0 4 0", "tile_horse 0 5 0");
		Click ("tile_horse");
		Click ("tile_horse#2");
		AssertPlayed ("refresh");
		Assert.Equal (1, Count ("refreshEffect(Clone)"));
		var places = Object.FindObjectsOfType<TilesScript> ().Select (t => (t.row, t.column, t.depth, t.transform.position.x, t.transform.position.z)).OrderBy (p => p.column);
		Assert.Equal (new[] { (0, 1, 0, 1f, 0f), (0, 2, 0, 2f, 0f), (0, 3, 0, 3f, 0f), (0, 4, 0, 4f, 0f) }, places);
	}

	[Fact]
	public void MatchingTheLastPairWins () {
		Load (1, "tile_horse 0 0 0", "tile_horse 0 1 0");
		Click ("tile_horse");
		Click ("tile_horse#2");
		Assert.True (GameGUI.showWin);
		Assert.True (GameGUI.gameFinished);
	}

	[Fact]
	public void ThreeDTilesMatchByNameLessTheirCopySuffix () {
		// Chapter 6 loads cube tiles, which match when their names differ only in the last part,
		// as with horse_3_1 and horse_3_2.
		Load (6, "cube_horse_3_1 0 0 0", "cube_horse_3_2 0 2 0", "cube_pig_1_1 1 0 0", "cube_pig_1_2 1 2 0");
		Click ("cube_horse_3_1");
		Assert.Equal (Color.cyan, Board.Tile ("cube_horse_3_1").GetComponent<Renderer> ().material.color);
		Assert.True (GameGUI.selectedeffect.activeSelf);

		Click ("cube_horse_3_2");
		Assert.Null (Board.Tile ("cube_horse_3_1"));
		AssertPlayed ("horse");
		Assert.True (GameGUI.showingBambooEffect);
		Assert.Equal (new Vector3 (0f, 0f, 0f), GameGUI.bamboohideeffect1.transform.position);
		Assert.Equal (new Vector3 (2f, 0f, 0f), GameGUI.bamboohideeffect2.transform.position);
		Assert.True (GameGUI.bamboohideeffect2.activeSelf);

		// The bamboo effect plays over many frames, and 50 frames let it finish and hide both
		// markers.
		for (int i = 0; i < 50; i++) {
			Host.RunFrame ();
		}
		Assert.False (GameGUI.showingBambooEffect);
		Assert.False (GameGUI.bamboohideeffect1.activeSelf);
		Assert.False (GameGUI.bamboohideeffect2.activeSelf);
	}

	[Fact]
	public void FlushesCountDigitsInOrderAndAnotherMatchBreaksADragonRun () {
		Load (1, "tile_tomato9 0 0 0", "tile_tomato9 0 1 0", "tile_apple5 1 0 0", "tile_apple5 1 1 0", "tile_apple1 2 0 0", "tile_apple1 2 1 0", "tile_dog1 3 0 0", "tile_dog1 3 1 0");
		// Starting at 9 means one tomato match brings the counter to 10, which sets the bamboo
		// flush.
		GameGUI.bambooCounter = 9;
		Click ("tile_tomato9");
		Click ("tile_tomato9#2");
		Assert.True (GameGUI.bambooFlushAchieve);
		Assert.Equal (10, GameGUI.bambooCounter);

		Click ("tile_apple5");
		Click ("tile_apple5#2");
		// Apple matches raise the circle counter, and two of them give 2 without a circle flush.
		Assert.Equal (1, GameGUI.circleCounter);
		Click ("tile_apple1");
		Click ("tile_apple1#2");
		Assert.Equal (2, GameGUI.circleCounter);
		Assert.False (GameGUI.circleFlushAchieve);

		// A run of 3 is reset to 0 by the dog match.
		GameGUI.redDragonCounter = 3;
		Click ("tile_dog1");
		Click ("tile_dog1#2");
		AssertPlayed ("dog");
		Assert.Equal (0, GameGUI.redDragonCounter);
	}

	[Fact]
	public void SubmitClicksTheTileUnderTheJoystickCursor () {
		Load (1, twoPairs);
		// Pushing right moves the cursor from column 0 to column 1, so Submit selects the second
		// horse.
		Host.SetAxis ("Horizontal", 1f);
		Host.RunFrame ();
		Host.PressButton ("Submit");
		Host.RunFrame ();
		Assert.Same (Board.Tile ("tile_horse#2"), GameGUI.selectedtile);

		// While paused, neither the axis nor Submit changes the selection.
		GameGUI.gamePaused = true;
		Host.SetAxis ("Vertical", -1f);
		Host.RunFrame ();
		Host.PressButton ("Submit");
		Host.RunFrame ();
		Assert.Same (Board.Tile ("tile_horse#2"), GameGUI.selectedtile);

		// On a fresh chapter 6 board, Submit picks the cube at column 0 without any move.
		Load (6, "cube_horse_3_1 0 0 0", "cube_horse_3_2 0 2 0");
		Host.PressButton ("Submit");
		Host.RunFrame ();
		Assert.Same (Board.Tile ("cube_horse_3_1"), GameGUI.selectedtile);
	}

	[Fact]
	public void PausingHidesTheTiles () {
		Load (1, twoPairs);
		GameGUI.gamePaused = true;
		Host.RunFrame ();
		// Every mesh renderer is turned off while paused and on again after unpausing.
		Assert.All (Object.FindObjectsOfType<MeshRenderer> (), r => Assert.False (r.enabled));
		GameGUI.gamePaused = false;
		Host.RunFrame ();
		Assert.All (Object.FindObjectsOfType<MeshRenderer> (), r => Assert.True (r.enabled));
	}
}
