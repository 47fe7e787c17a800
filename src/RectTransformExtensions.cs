/*
 * Sets or offsets one axis of a RectTransform's anchoredPosition. Vector2 is a struct, so each
 * method copies the position, changes one component and assigns it back; changing a component of
 * the returned copy alone would not move the transform.
 */
using UnityEngine;

public static class RectTransformExtensions
{
	public static void SetAnchoredPositionX( this RectTransform rectTransform, float val )
	{
		Vector2 p = rectTransform.anchoredPosition;
		p.x = val;
		rectTransform.anchoredPosition = p;
	}

	public static void SetAnchoredPositionY( this RectTransform rectTransform, float val )
	{
		Vector2 p = rectTransform.anchoredPosition;
		p.y = val;
		rectTransform.anchoredPosition = p;
	}

	/// <summary>
	/// Adds to the current value: x 10 with offset -4 gives 6.
	/// </summary>
	public static void OffsetAnchoredPositionX( this RectTransform rectTransform, float offset )
	{
		Vector2 p = rectTransform.anchoredPosition;
		p.x += offset;
		rectTransform.anchoredPosition = p;
	}

	public static void OffsetAnchoredPositionY( this RectTransform rectTransform, float offset )
	{
		Vector2 p = rectTransform.anchoredPosition;
		p.y += offset;
		rectTransform.anchoredPosition = p;
	}
}
