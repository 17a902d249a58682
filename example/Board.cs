using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds the game scene as a scene file would, on the engine stand-in: the scene named for the
/// chapter, its cameras, the GameGUI object with its effects and score text, the joystick cursor, the
/// ads object, and the tiles of a board.
/// </summary>
public static class Board {
	public static readonly string[] effectNames = { "selectedeffect", "selectedeffect2", "bamboohideeffect1", "bamboohideeffect2", "characterhideeffect1", "characterhideeffect2", "circlehideeffect1", "circlehideeffect2", "dragonhideeffect1", "dragonhideeffect2" };

	/// <summary>
	/// A board is one tile a line: name, row, column and depth. The tiles sit a unit apart, and a
	/// deeper one nearer the camera, so that a ray meets the top of a stack first.
	/// </summary>
	public static GameGUI Load (string[] lines, int chapter) {
		Host.Reset ();
		GameGUI.globalChapter = chapter;
		SceneManager.LoadScene (chapter > 5 ? "GameScene3D" : "GameScene");
		foreach (string cameraName in chapter > 5 ? new[] { "Main Camera" } : new[] { "GameCamera", "EffectCamera" }) {
			GameObject camera = new GameObject (cameraName);
			camera.AddComponent<Camera> ();
			camera.transform.position = new Vector3 (0f, 0f, -10f);
		}
		foreach (string effectName in effectNames) {
			new GameObject (effectName);
		}
		GameGUI gameGui = new GameObject ("GameGUI").AddComponent<GameGUI> ();
		gameGui.sleepEffect = Host.CreatePrefab ("sleepEffect");
		gameGui.bambooEffect = Host.CreatePrefab ("bambooEffect");
		gameGui.dragonEffect = Host.CreatePrefab ("dragonEffect");
		gameGui.characterEffect = Host.CreatePrefab ("characterEffect");
		gameGui.circleEffect = Host.CreatePrefab ("circleEffect");
		gameGui.refreshEffect = Host.CreatePrefab ("refreshEffect");
		gameGui.scoreText = SpriteTextOn (Sheet (10, 8, 1), "0123456789", 10, 1);
		if (chapter > 5) {
			new GameObject ("JoystickCursor").AddComponent<CJoystickCursor3D> ();
		} else {
			new GameObject ("JoystickCursor").AddComponent<CJoystickCursor> ();
		}
		new GameObject ("AmazonAds").AddComponent<AmazonAds> ();

		foreach (string line in lines.Where (l => l.Trim () != "")) {
			string[] fields = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			GameObject tile = new GameObject (fields[0]);
			tile.AddComponent<MeshRenderer> ();
			tile.AddComponent<Collider> ();
			TilesScript script = tile.AddComponent<TilesScript> ();
			script.row = int.Parse (fields[1]);
			script.column = int.Parse (fields[2]);
			script.depth = int.Parse (fields[3]);
			tile.transform.position = new Vector3 (script.column, -script.row, -script.depth);
		}
		return gameGui;
	}

	/// <summary>
	/// The active tile of that name, or with "#N" the Nth of that name in board order; null if none.
	/// </summary>
	public static GameObject Tile (string name) {
		string[] parts = name.Split ('#');
		int nth = parts.Length > 1 ? int.Parse (parts[1]) : 1;
		return Host.sceneObjects.Where (g => g.activeSelf && g.name == parts[0] && g.GetComponent<TilesScript> () != null).Skip (nth - 1).FirstOrDefault ();
	}

	/// <summary>
	/// A SpriteText on the sheet, set up before it wakes, as a scene file's fields are.
	/// </summary>
	public static SpriteText SpriteTextOn (Texture2D sheet, string usableLetters, int cols, int rows) {
		GameObject holder = new GameObject ("SpriteText");
		holder.SetActive (false);
		SpriteText spriteText = holder.AddComponent<SpriteText> ();
		spriteText.sprite = sheet;
		spriteText.usableLetters = usableLetters;
		spriteText.spriteCols = cols;
		spriteText.spriteRows = rows;
		holder.SetActive (true);
		return spriteText;
	}

	/// <summary>
	/// Placeholder art: a row of square cells, each a plain block inside a transparent margin.
	/// </summary>
	public static Texture2D Sheet (int cells, int cellSize, int margin) {
		Texture2D sheet = new Texture2D (cells * cellSize, cellSize, TextureFormat.RGBA32, false);
		Color[] pixels = new Color[cells * cellSize * cellSize];
		for (int y = margin; y < cellSize - margin; y++) {
			for (int x = 0; x < cells * cellSize; x++) {
				if (x % cellSize >= margin && x % cellSize < cellSize - margin) {
					pixels[y * cells * cellSize + x] = Color.white;
				}
			}
		}
		sheet.SetPixels (pixels);
		return sheet;
	}
}
