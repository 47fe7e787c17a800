using UnityEngine;

/// <summary>
/// The visible width and height in world units, which turn a CustomTouch position (-1..1) into
/// root space: position * orthoSize / 2.
/// </summary>
public static class TouchBox {
	public static Vector2 orthoSize;
}
