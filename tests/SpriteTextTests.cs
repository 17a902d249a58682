using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SpriteTextTests {
	// A sheet of cols by rows cells of 8 pixels; cell k, counted left to right and top to bottom, is
	// inked in columns 1 to k + 1, so glyph k is k + 1 pixels wide with a margin of 1 on its left.
	static Texture2D Sheet (int cols, int rows) {
		Texture2D sheet = new Texture2D (cols * 8, rows * 8, TextureFormat.RGBA32, false);
		Color[] pixels = new Color[cols * rows * 64];
		for (int y = 0; y < rows * 8; y++) {
			for (int x = 0; x < cols * 8; x++) {
				int cell = (rows - 1 - y / 8) * cols + x / 8;
				if (y % 8 > 0 && y % 8 < 7 && x % 8 > 0 && x % 8 <= cell + 1) {
					pixels[y * cols * 8 + x] = Color.white;
				}
			}
		}
		sheet.SetPixels (pixels);
		return sheet;
	}

	static SpriteText Text (SpriteText.TextAlign textAlign, string text) {
		Host.Reset ();
		SpriteText spriteText = Board.SpriteTextOn (Sheet (2, 2), "abcd", 2, 2);
		spriteText.textAlign = textAlign;
		spriteText.text = text;
		return spriteText;
	}

	// The glyphs' places, in the order of their slots.
	static (float, float)[] Glyphs () {
		return Host.sceneObjects.Select (g => g.GetComponent<GUITexture> ()).Where (g => g != null && g.texture != null).Select (g => (g.pixelInset.x, g.pixelInset.y)).ToArray ();
	}

	[Fact]
	public void LeftTextTakesEachCharactersCellAndAdvancesByItsInk () {
		SpriteText spriteText = Text (SpriteText.TextAlign.left, "ab c\nd");
		Assert.Equal (new[] { (-1f, 0f), (0f, 0f), (10f, 0f), (-1f, -8f) }, Glyphs ());
		// A newline's slot shows nothing, even where a glyph stood before.
		spriteText.text = "a\nb";
		Assert.Equal (new[] { (-1f, 0f), (-1f, -8f) }, Glyphs ());
		spriteText.customScale = 2f;
		spriteText.text = "a";
		Assert.Equal (new Rect (-2f, 0f, 16f, 16f), Host.sceneObjects.Select (g => g.GetComponent<GUITexture> ()).Single (g => g != null && g.texture != null).pixelInset);
	}

	[Fact]
	public void RightTextEndsAtThePositionAndCentredTextIsCentredOnIt () {
		Text (SpriteText.TextAlign.right, "a\nd");
		Assert.Equal (new[] { (-5f, 0f), (-2f, 8f) }, Glyphs ());
		Text (SpriteText.TextAlign.center, "ad");
		Assert.Equal (new[] { (-3f, 0f), (-4f, 0f) }, Glyphs ());
		// A leading space, an empty line and a closing newline take no width.
		Text (SpriteText.TextAlign.center, " ab\n\nd\n");
		Assert.Equal (new[] { (-1f, 8f), (-2f, 24f), (-3f, 24f) }, Glyphs ());
	}

	[Fact]
	public void ASheetTooSmallThrowsAndNoSheetRemovesTheText () {
		Host.Reset ();
		Assert.Throws<InvalidOperationException> (() => Board.SpriteTextOn (Sheet (2, 2), "abcde", 2, 2));
		Assert.Null (Board.SpriteTextOn (null, "abcd", 2, 2).gameObject.GetComponent<SpriteText> ());
	}

	[Fact]
	public void ACharactersMarginsAreItsBlankColumnsOnEachSide () {
		Texture2D glyph = new Texture2D (8, 8, TextureFormat.RGBA32, false);
		SpriteCharacter blank = new SpriteCharacter (glyph);
		Assert.Equal ((0, 0), (blank.whiteSpaceLeft, blank.whiteSpaceRight));
		Color[] pixels = new Color[64];
		pixels[8] = Color.white;
		glyph.SetPixels (pixels);
		SpriteCharacter thin = new SpriteCharacter (glyph);
		Assert.Equal ((0, 7), (thin.whiteSpaceLeft, thin.whiteSpaceRight));
		// Strokes apart, then a bar from edge to edge.
		pixels = new Color[64];
		pixels[1] = pixels[5] = Color.white;
		glyph.SetPixels (pixels);
		SpriteCharacter apart = new SpriteCharacter (glyph);
		Assert.Equal ((1, 2), (apart.whiteSpaceLeft, apart.whiteSpaceRight));
		Array.Fill (pixels, Color.white, 0, 8);
		glyph.SetPixels (pixels);
		SpriteCharacter bar = new SpriteCharacter (glyph);
		Assert.Equal ((0, 0), (bar.whiteSpaceLeft, bar.whiteSpaceRight));
	}
}
