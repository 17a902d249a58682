/*
 * Runs a board from the command line: the first argument names the board file and the optional
 * second the chapter, both passed to Board.Load. Main then reads commands from standard input, one
 * a line, and Deliver turns each into a sent message, input for the next frame or a direct call,
 * then runs the frames. State prints a summary line after each command that ran, and the seen set
 * it shares across calls makes each effect copy show up once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the engine's part on the stand-in. It loads a board into the game scene, then
/// plays it from typed commands, one a line, running a frame after each and printing the state.
/// </summary>
public static class Program {
	/// <summary>
	/// Every clone State has reported. It only grows, so a copy appears on one state line, while
	/// the scene's own effect objects are listed whenever they are active.
	/// </summary>
	static readonly HashSet<GameObject> seen = new HashSet<GameObject> ();

	public static int Main (string[] args) {
		if (args.Length < 1) {
			Console.WriteLine ("usage: dotnet run --project example -- BOARD [CHAPTER]");
			return 1;
		}
		GameGUI gameGui = Board.Load (File.ReadAllLines (args[0]), args.Length > 1 ? int.Parse (args[1]) : 1);
		Host.RunFrame ();
		Console.WriteLine (State (gameGui));

		string line;
		// Ends when input runs out or when a script calls Application.Quit, which sets
		// Host.quitRequested.
		while (!Host.quitRequested && (line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			// A bad number, as in "move a 0", throws FormatException, and a missing word, as in
			// "move 1", throws IndexOutOfRangeException. Both print a message and the loop goes
			// on, while any other exception ends the run.
			try {
				if (Deliver (gameGui, words, line)) {
					Console.WriteLine (State (gameGui));
				}
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine ("cannot read: " + line);
			}
		}
		return 0;
	}

	// Delivers one command as the engine, or the game's other scripts, would, and runs its frames;
	// false when there is nothing to run.
	static bool Deliver (GameGUI gameGui, string[] words, string line) {
		int frames = 1;
		string[] mouse = { "click", "down", "up", "enter", "exit" };
		// A click sends OnMouseDown and then OnMouseUp in one frame, and a tile may be named
		// "name#2" for the second tile of that name.
		if (mouse.Contains (words[0])) {
			GameObject tile = Board.Tile (words[1]);
			if (tile == null) {
				Console.WriteLine ("no tile " + words[1]);
				return false;
			}
			if (words[0] == "click" || words[0] == "down") {
				tile.SendMessage ("OnMouseDown");
			}
			if (words[0] == "click" || words[0] == "up") {
				tile.SendMessage ("OnMouseUp");
			}
			if (words[0] == "enter" || words[0] == "exit") {
				tile.SendMessage (words[0] == "enter" ? "OnMouseEnter" : "OnMouseExit");
			}
		} else if (words[0] == "move") {
			// Input holds for the next frame only, because RunFrame clears it after Update, so a
			// held tilt needs one move per frame.
			Host.SetAxis ("Horizontal", float.Parse (words[1]));
			Host.SetAxis ("Vertical", float.Parse (words[2]));
		} else if (words[0] == "submit") {
			Host.PressButton ("Submit");
		} else if (words[0] == "escape") {
			Host.PressKey (KeyCode.Escape);
		} else if (words[0] == "frames") {
			// Runs that many frames with no new input, and "frames 0" runs none but still prints
			// the state.
			frames = int.Parse (words[1]);
		} else if (words[0] == "sound") {
			if (!Enum.TryParse (words[1], out Sound sound)) {
				Console.WriteLine ("no sound " + words[1]);
				return false;
			}
			SoundEffect.Play (sound);
		} else if (words[0] == "stop") {
			SoundEffect.Stop ();
		} else if (line == "ad banner") {
			AmazonAds.DisplayFloatingAd ();
		} else if (line == "ad interstitial") {
			AmazonAds.CreateInterstitialAd ();
			AmazonAds.LoadAd ();
			AmazonAds.ShowAd ();
		} else if (line == "ad testing") {
			GameObject.Find ("AmazonAds").GetComponent<AmazonAds> ().EnableTesting ();
		} else if (words[0] == "text") {
			// Everything after "text " becomes the score text, with a typed \n made a line break,
			// so "text 1\n2" gives two lines. The positions printed are the pixel insets of the
			// score text's children that have a texture.
			gameGui.scoreText.text = line.Substring (line.IndexOf ("text") + 5).Replace ("\\n", "\n");
			Console.WriteLine ("glyphs at " + string.Join (" ", Host.sceneObjects.Where (g => g.transform.parent == gameGui.scoreText.transform)
				.Select (g => g.GetComponent<GUITexture> ()).Where (g => g != null && g.texture != null).Select (g => g.pixelInset.x + "," + g.pixelInset.y)));
		} else if (words[0] == "pause" || words[0] == "resume") {
			GameGUI.gamePaused = words[0] == "pause";
		} else if (words[0] == "pref") {
			PlayerPrefs.SetInt (words[1], int.Parse (words[2]));
		} else {
			Console.WriteLine ("unknown command: " + line);
			return false;
		}
		for (int i = 0; i < frames; i++) {
			Host.RunFrame ();
		}
		return true;
	}

	// Tiles left, the selection, the score, the last clip, the effects showing (the scene's own, and
	// the copies made since the last line), the sleeping count, the win.
	static string State (GameGUI gameGui) {
		AudioSource audio = GameObject.Find ("SoundEffect")?.GetComponent<AudioSource> ();
		TilesScript selected = GameGUI.selectedtile == null ? null : GameGUI.selectedtile.GetComponent<TilesScript> ();
		string clip = audio?.clip == null ? "none" : audio.clip.name + (audio.isPlaying ? " playing" : " silent");
		// Takes active objects that carry an effect name, or clones not yet seen, and groups them
		// by name, so two fresh copies of bambooEffect would show as "bambooEffect(Clone) x2".
		List<GameObject> effects = Host.sceneObjects.Where (g => g.activeSelf && (Board.effectNames.Contains (g.name) || g.name.EndsWith ("(Clone)") && !seen.Contains (g))).ToList ();
		seen.UnionWith (effects);
		return "tiles " + UnityEngine.Object.FindObjectsOfType<TilesScript> ().Length
			+ " | selected " + (selected == null ? "none" : GameGUI.selectedtile.name + " at " + selected.row + "," + selected.column)
			+ " | score " + gameGui.score
			+ " | clip " + clip
			+ " | effects " + (effects.Count == 0 ? "none" : string.Join (" ", effects.GroupBy (g => g.name).Select (g => g.Count () > 1 ? g.Key + " x" + g.Count () : g.Key)))
			+ " | sleeping " + GameGUI.sleepingCounter
			+ (GameGUI.showWin ? " | won" : "");
	}
}
