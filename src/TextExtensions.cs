/*
 * Changes only the alpha of a UI Text's color, keeping its RGB.
 */
using UnityEngine;
using UnityEngine.UI;

public static class TextExtensions
{
	public static void SetColorAlpha( this Text text, float val )
	{
		Color c = text.color;
		c.a        = val;
		text.color = c;
	}
}
