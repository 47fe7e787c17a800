/*
 * Sets or offsets single components of a Transform's world position, local position or local
 * scale. Vector3 is a struct, so each method copies the vector, changes the component or
 * components and assigns it back; editing the returned copy alone would change nothing.
 */
using UnityEngine;

public static class TransformExtensions
{
	/// <summary>
	/// Works in world space; under a rotated or scaled parent, one world axis change can alter
	/// several local components.
	/// </summary>
	public static void SetPositionX( this Transform transform, float val )
	{
		Vector3 p = transform.position;
		p.x             = val;
		transform.position = p;
	}

	public static void SetPositionY( this Transform transform, float val )
	{
		Vector3 p = transform.position;
		p.y             = val;
		transform.position = p;
	}

	public static void SetPositionZ( this Transform transform, float val )
	{
		Vector3 p = transform.position;
		p.z             = val;
		transform.position = p;
	}

	/// <summary>
	/// Relative to the parent; for a root object this matches the world position.
	/// </summary>
	public static void SetLocalPositionX( this Transform transform, float val )
	{
		Vector3 p = transform.localPosition;
		p.x                  = val;
		transform.localPosition = p;
	}

	public static void SetLocalPositionY( this Transform transform, float val )
	{
		Vector3 p = transform.localPosition;
		p.y                  = val;
		transform.localPosition = p;
	}

	public static void SetLocalPositionZ( this Transform transform, float val )
	{
		Vector3 p = transform.localPosition;
		p.z                  = val;
		transform.localPosition = p;
	}

	/// <summary>
	/// Uniform scale: a value of 2 gives (2, 2, 2).
	/// </summary>
	public static void SetLocalScale( this Transform transform, float val )
	{
		Vector3 s = transform.localScale;
		s.x               = val;
		s.y               = val;
		s.z               = val;
		transform.localScale = s;
	}

	/// <summary>
	/// Only x changes, so the object stretches along its own x axis.
	/// </summary>
	public static void SetLocalScaleX( this Transform transform, float val )
	{
		Vector3 s = transform.localScale;
		s.x               = val;
		transform.localScale = s;
	}

	public static void SetLocalScaleY( this Transform transform, float val )
	{
		Vector3 s = transform.localScale;
		s.y               = val;
		transform.localScale = s;
	}

	public static void SetLocalScaleZ( this Transform transform, float val )
	{
		Vector3 s = transform.localScale;
		s.z               = val;
		transform.localScale = s;
	}

	/// <summary>
	/// Adds to the current local value: z 5 with offset 2 gives 7.
	/// </summary>
	public static void OffsetLocalPositionX( this Transform transform, float offset )
	{
		Vector3 p = transform.localPosition;
		p.x                  += offset;
		transform.localPosition = p;
	}

	public static void OffsetLocalPositionY( this Transform transform, float offset )
	{
		Vector3 p = transform.localPosition;
		p.y                  += offset;
		transform.localPosition = p;
	}

	public static void OffsetLocalPositionZ( this Transform transform, float offset )
	{
		Vector3 p = transform.localPosition;
		p.z                  += offset;
		transform.localPosition = p;
	}
}
