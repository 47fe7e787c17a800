using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reads one letter a line: "code width height", the code in decimal (65 is 'A'), the width
/// being the advance. The letters lie on a virtual sheet as the textures of a TextureAtlas do.
/// </summary>
public class FontSheet {

	public class Char {
		public Vector2 uvMin;
		public Vector2 uvMax;
		public float width;
		public float height;
	}

	Dictionary<char, Char> chars = new Dictionary<char, Char>();
	public float lineHeight;

	public FontSheet(string text) {
		foreach (KeyValuePair<string, TextureAtlas.SubTexture> e in new TextureAtlas(text).subTextures) {
			Char c = new Char();
			c.uvMin = e.Value.uvMin;
			c.uvMax = e.Value.uvMax;
			c.width = e.Value.frame.width;
			c.height = e.Value.frame.height;
			chars[(char)int.Parse(e.Key)] = c;
			lineHeight = Mathf.Max(lineHeight, c.height);
		}
	}

	/// <summary>
	/// Null for a letter the sheet lacks.
	/// </summary>
	public Char GetChar(char c) {
		Char ch;
		chars.TryGetValue(c, out ch);
		return ch;
	}
}
