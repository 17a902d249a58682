/*
 * Renders a string with a bitmap font. A sprite sheet is cut into equal cells, one per character
 * of usableLetters, and each character of the text is shown by its own child GUITexture placed
 * through pixelInset. Setting text walks the string with a pen position and trims each glyph's
 * transparent side margins so glyphs sit close together. Left alignment walks forward from
 * position; right and center walk backward so each line ends at position, and center then shifts
 * every line right by half its measured width. Children are reused across text changes and rebuilt
 * only when a longer string arrives.
 */
using System;
using UnityEngine;

/// <summary>
/// In order to find usable letters, position offsets and other stuffs, attach this script and look for Dd1
/// </summary>
public class SpriteText : MonoBehaviour {
	public enum TextAlign {
		left,
		right,
		center
	}
	/// <summary>
	/// A character's index in this string is its cell in the sheet, counted left to right from the
	/// top row. Characters missing from it are drawn as gaps.
	/// </summary>
	public string usableLetters = "1234";

	public Texture2D sprite = null;
	public int spriteCols = 1;
	public int spriteRows = 1;
	public float lineHeight = 1f;

	private SpriteCharacter[] textures;
	public SpriteCharacter dd1;
	public SpriteCharacter dd2;
	public GUITexture gg1;
	public GUITexture gg2;
	public Vector2 position = new Vector2(0,0);
	public float customScale = 1f;
	
	private string _text = string.Empty;
	private GUITexture[] outputs = new GUITexture[0];

	private int spriteWidth = -1;
	private int spriteHeight = -1;
	private Vector2 pointer = new Vector2(0,0);
	public int fontSpacing;
	public int spaceSpacing;
	public TextAlign textAlign;
	
	public void Awake () {
		if (sprite == null) {
			Destroy(this);
			return;
		}

		CreatePieces();
		// With zero scale, a GUITexture's on-screen size comes from its pixelInset alone, which is
		// what SetCharacter sets.
		transform.localScale = Vector3.zero;
	}
	
	private void CreatePieces () {
		int total = spriteCols * spriteRows;
		if (usableLetters.Length > total) {
			throw new InvalidOperationException("Text sprite doesn't have enough stuff. There are "+usableLetters.Length+"pcs of usable letters and sprite has only "+total+"pcs of letters.");
		}
		textures = new SpriteCharacter[total];
		
		int sprWidth = sprite.width;
		int sprHeight = sprite.height;
		
		// Cells use integer division, so leftover pixels are dropped: a 512 by 256 sheet with 16
		// columns and 8 rows gives 32 by 32 cells.
		spriteWidth = Mathf.FloorToInt(sprWidth / spriteCols);
		spriteHeight = Mathf.FloorToInt(sprHeight / spriteRows);
		
		int index = 0;
		for (int i = 0; i < spriteRows; i++) {
			for (int j = 0; j < spriteCols; j++) {
				Texture2D temp = new Texture2D(spriteWidth, spriteHeight, TextureFormat.RGBA32, false);
				// GetPixels counts y from the bottom, so row i from the top starts (i+1) cells
				// below the top edge; in that sheet, row 0 starts at y 224.
				Color[] pixels = sprite.GetPixels(spriteWidth * j, sprHeight - (spriteHeight * (i+1)), spriteWidth, spriteHeight);
				temp.SetPixels(pixels);
				temp.Apply(true);
				textures[index] = new SpriteCharacter(temp);
				index ++;	
			}	
		}
	}

	public string text {
		get {
			return _text;
		}
		set {
			_text = value;
			pointer = new Vector2(position.x, position.y);

			// Shorter text keeps the existing children; SetCharacter clears the slots past its
			// end.
			if (value.Length > outputs.Length) {
				RebuildTextRenderCache(value.Length);
			}

			switch (textAlign) {
			case TextAlign.left :
				for (int i = 0; i < outputs.Length; i++) {
					SetCharacter(value, i);
				}
				break;
			default :
				// Walking backward lays out the last character first, so the pen moves left from
				// position and each line ends there.
				for (int i = outputs.Length - 1; i >= 0; i--) {
					SetCharacter(value, i);
				}
				break;
			}
			
			if (textAlign == TextAlign.center) {
				//оказывается в случае textAlign center idCount означает прогресс
				int idCount = value.Length - 1;
				// Each line runs from idCount back to just after a newline. At the first
				// character, i becomes -1 so the range includes index 0. Example: a line
				// right-aligned over x from -100 to 0 measures 100, and every glyph shifts by 50
				// so it spans -50 to 50.
				for (int i = value.Length - 1 ; i >= 0; i--) {
					if (value[i] == '\n' || i == 0) {
						if (i == 0) {
							i--;
						}
						int textWidth = GetTextWidth(idCount, i+1);

						for (int j = idCount; j > i; j-- ){
							outputs[outputs.Length -1 - j].pixelInset = new Rect(outputs[outputs.Length -1 - j].pixelInset.x + textWidth / 2, outputs[outputs.Length -1 - j].pixelInset.y, outputs[outputs.Length -1 - j].pixelInset.width, outputs[outputs.Length -1 - j].pixelInset.height);
						}
						idCount = i - 1;
					}
				}
			}
		}
	}

	private int GetTextWidth (int from, int to) {
		// Characters without a glyph (spaces, newlines) at either end of the line take no width,
		// and a line with no glyph at all has none.
		while (from >= to && usableLetters.IndexOf(_text[from]) < 0) {
			from--;
		}
		while (to < from && usableLetters.IndexOf(_text[to]) < 0) {
			to++;
		}
		if (from < to) {
			return 0;
		}
		if (from == to) {
			// A line of one glyph is given the width of a whole cell rather than its measured
			// width.
			return spriteWidth;	
		}
		// Stores the end glyphs in the public dd1 and dd2 fields.
		SpriteCharacter last = textures[usableLetters.IndexOf(_text[from])];
		dd1 = last;
		
		SpriteCharacter first = textures[usableLetters.IndexOf(_text[to])];
		dd2 = first;
		// The width runs from the first glyph's leftmost ink to the last glyph's rightmost ink,
		// using the pixelInset values SetCharacter has already set.
		return (int) (outputs[outputs.Length - 1 - from].pixelInset.x + outputs[outputs.Length - 1 - from].pixelInset.width - last.whiteSpaceRight - (outputs[outputs.Length -1 - to].pixelInset.x + first.whiteSpaceLeft));
	}
	
	private void SetCharacter(string val, int charNum) {
		SpriteCharacter ch = null;
		// Right and center fill slots in reverse, so character i lands in slot outputs.Length-1-i;
		// GetTextWidth and the centering pass rely on this mapping.
		int num = (textAlign == TextAlign.left) ? charNum : outputs.Length - 1 - charNum;
		if (charNum < val.Length) {
			char c = val[charNum];
			int charId = usableLetters.IndexOf(c);
			if (charId > -1) {
				ch = textures[charId];
			} else {
				if (c == '\n') {
					// Left layout moves down a line. The backward walk of the other alignments
					// meets lines last-first and so moves up.
					pointer.y -= (textAlign == TextAlign.left) ? (spriteHeight * lineHeight) : -(spriteHeight * lineHeight);
					pointer.x = position.x;
					outputs[num].texture = null;

					return;
				}
			}
		} else {
			outputs[num].texture = null;
			return;
		}

		outputs[num].texture = (ch != null) ? ch.texture : null;
		if (ch == null) {
			// A character without a glyph, such as a space, advances the pen a full cell plus
			// spaceSpacing.
			pointer.x += (textAlign == TextAlign.left) ? spriteWidth + spaceSpacing : -spriteWidth - spaceSpacing;

			return;
		}

		Rect glyphRect;
		if (textAlign == TextAlign.left) {
			// Example with cell 32, margins 4 left and 6 right, fontSpacing 2, scale 1 and pen 0:
			// the cell starts at -2, its ink spans 2 to 24, and the pen moves to 24.
			glyphRect = new Rect(pointer.x + (fontSpacing - ch.whiteSpaceLeft) * customScale, pointer.y, spriteWidth * customScale, spriteHeight * customScale);
		} else {
			// With the same glyph and pen 100, the cell starts at 76, its ink spans 80 to 102, and
			// the pen moves to 80.
			glyphRect = new Rect (pointer.x - (spriteWidth - (fontSpacing + ch.whiteSpaceRight)) * customScale, pointer.y, spriteWidth * customScale, spriteHeight * customScale);
		}
		outputs[num].pixelInset = glyphRect;
		pointer.x = (textAlign == TextAlign.left) ? (glyphRect.x + (spriteWidth - ch.whiteSpaceRight) * customScale) : (glyphRect.x + ch.whiteSpaceLeft * customScale);
		
	}

	private void RebuildTextRenderCache(int textLength) {
		if (outputs.Length > 0) {
			for (int i = 0; i < outputs.Length; i++) {
				// Destroys the old child objects with their components.
				DestroyImmediate(outputs[i].gameObject);
			}
		}
		
		outputs = new GUITexture[textLength];
		for (int i = 0; i < textLength; i++) {
			GameObject piece = new GameObject();
			piece.name = "Dynamic Character" + i;
			piece.transform.parent = transform;
			piece.transform.localPosition = transform.localPosition;
			
			GUITexture comp = piece.AddComponent<GUITexture>();
			outputs[i] = comp;
		}
	}
}

/// <summary>
/// Measures one cell's transparent side margins; any pixel with nonzero alpha counts as ink.
/// </summary>
public class SpriteCharacter {
	public Texture2D texture = null;
	public int whiteSpaceLeft = -1;
	public int whiteSpaceRight = -1;
	
	public SpriteCharacter (Texture2D t) {
		int x = 0;
		int y = 0;
		// Scans columns left to right and stops after the first column with ink, leaving x one
		// past it. A fully transparent cell runs x to the width and gets margins of 0 and 0.
		while (x < t.width) {
			for (y = 0; y < t.height; y ++) {
				if (t.GetPixel(x,y).a == 0) {
					continue;
				}
				whiteSpaceLeft = x;
			}
			x ++;
			if (whiteSpaceLeft != -1) break;
		}
		if (whiteSpaceLeft == -1) {
			whiteSpaceLeft = 0;
		}
		
		// x ends one past the last column with ink, so the right margin counts only blank columns.
		for (int col = x; col < t.width; col ++) {
			for (y = 0; y < t.height; y ++) {
				if (t.GetPixel(col,y).a > 0) {
					x = col + 1;
				}
			}
		}
		
		// Example: 32 wide with ink in columns 4 to 25 gives whiteSpaceLeft 4 and whiteSpaceRight
		// 6.
		whiteSpaceRight = t.width - x;
		texture = t;
	}
}
