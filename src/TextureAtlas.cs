using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Reads one texture a line: "name width height", separated by tabs or spaces. There is no image:
/// the textures are stacked on a virtual sheet, which gives each its own frame and UVs.
/// </summary>
public class TextureAtlas {

	public class SubTexture {
		public Vector2 uvMin;
		public Vector2 uvMax;
		public Rect frame;
	}

	internal Dictionary<string, SubTexture> subTextures = new Dictionary<string, SubTexture>();

	public TextureAtlas(string text) {
		List<string[]> rows = new List<string[]>();
		float width = 0, height = 0;
		foreach (string line in text.Split('\n')) {
			string[] row = line.Split(new char[] { '\t', ' ', '\r' }, StringSplitOptions.RemoveEmptyEntries);
			if (row.Length == 0) continue;
			rows.Add(row);
			width = Mathf.Max(width, Number(row[1]));
			height += Number(row[2]);
		}
		float y = 0;
		foreach (string[] row in rows) {
			SubTexture s = new SubTexture();
			s.frame = new Rect(0, y, Number(row[1]), Number(row[2]));
			s.uvMin = new Vector2(0, y / height);
			y += s.frame.height;
			s.uvMax = new Vector2(s.frame.width / width, y / height);
			subTextures[row[0]] = s;
		}
	}

	static float Number(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// An unknown name throws.
	/// </summary>
	public SubTexture GetSubTexture(string name) {
		return subTextures[name];
	}
}
