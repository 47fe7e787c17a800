/*
 * Wraps the text into lines with Lines, then Draw stacks them downward from the position,
 * lineHeight times scale and lineSpacingScale apart.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Text wrapped at whole words to a box of the given width, which horizontalAnchor places at the
/// position; alignment places each line in the box. "\n" breaks a line.
/// </summary>
public class NuiFlowingText : NuiText {

	public float width;
	public float lineSpacingScale = 1;
	public Nui.Alignment alignment = Nui.Alignment.Centered;

	public static NuiFlowingText Create(string name, NuiControlRenderer fontR, Vector2 localPosition, float width, string text, float scale, Color colour, float depth) {
		NuiFlowingText t = Make<NuiFlowingText>(name, fontR, localPosition, depth);
		t.width = width;
		t.text = text;
		t.scale = new Vector2(scale, scale);
		t.colour = colour;
		return t;
	}

	List<string> Lines(FontSheet font) {
		List<string> lines = new List<string>();
		foreach (string paragraph in text.Split('\n')) {
			string line = null;
			foreach (string word in paragraph.Split(' ')) {
				// A first word is always taken, so a word wider than width gets a line of its own
				// rather than being split.
				if (line != null && TextWidth(line + " " + word, font, scale.x, 0) > width) {
					lines.Add(line);
					line = word;
				}
				else line = line == null ? word : line + " " + word;
			}
			// An empty paragraph, as between "\n\n", still adds an empty line and keeps its gap.
			lines.Add(line);
		}
		return lines;
	}

	public override void Draw(List<NuiControlRenderer.Drawn> list) {
		if (string.IsNullOrEmpty(text)) return;
		FontSheet font = controlRenderer.fontSheet;
		List<string> lines = Lines(font);
		float step = font.lineHeight * scale.y * lineSpacingScale, left = Left(position.x, width), top = position.y;
		foreach (string line in lines) {
			float w = TextWidth(line, font, scale.x, 0);
			Add(list, line, null, new Rect(alignment == Nui.Alignment.FlushLeft ? left : left + (width - w) / 2, top - step, w, step), colour);
			top -= step;
		}
	}
}
