using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One line of text in its renderer's font. Its position is the top of the line; the line is
/// placed left, centre or right of it by horizontalAnchor.
/// </summary>
public class NuiText : NuiControl {

	public string text;

	public static NuiText Create(string name, NuiControlRenderer fontR, Vector2 localPosition, string text, float scale, Color colour, float depth) {
		NuiText t = Make<NuiText>(name, fontR, localPosition, depth);
		t.text = text;
		t.scale = new Vector2(scale, scale);
		t.colour = colour;
		return t;
	}

	/// <summary>
	/// The sum of the advances at this scale plus spacing between letters. A letter the font
	/// lacks counts as 0.
	/// </summary>
	public static float TextWidth(string text, FontSheet font, float scale, float spacing) {
		float width = 0;
		foreach (char c in text) {
			FontSheet.Char ch = font.GetChar(c);
			if (ch != null) width += ch.width * scale;
		}
		return text.Length > 1 ? width + spacing * (text.Length - 1) : width;
	}

	public override void Draw(List<NuiControlRenderer.Drawn> list) {
		if (string.IsNullOrEmpty(text)) return;
		FontSheet font = controlRenderer.fontSheet;
		Vector2 p = position;
		float w = TextWidth(text, font, scale.x, 0), h = font.lineHeight * scale.y;
		Add(list, text, null, new Rect(Left(p.x, w), p.y - h, w, h), colour);
	}
}
