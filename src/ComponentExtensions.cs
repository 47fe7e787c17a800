/*
 * Extension helpers on Unity components, for cloning under a parent and for finding components on
 * a transform's ancestors.
 */
using UnityEngine;

public static class ComponentExtensions
{
	/// <summary>
	/// Copies the whole GameObject, then reparents it, and only then sets localPosition so the
	/// position is relative to the new parent.
	/// </summary>
	public static T Clone<T>(this T comp, Transform parent, Vector3 localPosition) where T : Component
	{
		T newComp = GameObject.Instantiate<T>(comp);
		newComp.transform.parent = parent;
		newComp.transform.localPosition = localPosition;
		return newComp;
	}
	
	public static T Clone<T>(this T comp, Transform parent) where T : Component
	{
		return comp.Clone<T>(parent, Vector3.zero);
	}
	
	public static T Clone<T>(this T comp) where T : Component
	{
		// With a null parent the clone sits at the scene root, so local zero is the world origin.
		return comp.Clone<T>(null);
	}
	
	public static T AddComponent<T>(this Component comp) where T : Component
	{
		return (T)comp.gameObject.AddComponent(typeof(T));
	}
	
	public static T GetComponentAbove<T>(this Component comp) where T : Component
	{
		T c = null;
		// Starts at the parent, so a component on this object itself is never returned. Each step
		// looks up T before moving t upward, and the loop stops at the first hit or returns null
		// past the root.
		for(Transform t = comp.transform.parent; t != null && c == null; c = t.GetComponent<T>(), t = t.parent);
		return c;
	}
	
	public static T[] GetComponentsAbove<T>(this Component comp) where T : Component
	{
		// One slot for each matching ancestor, nearest first.
		System.Collections.Generic.List<T> cs = new System.Collections.Generic.List<T>();
		for(Transform t = comp.transform.parent; t != null; t = t.parent)
		{
			T c = t.GetComponent<T>();
			if (null != c)
				cs.Add(c);
		}
		// An empty array, not null, when no ancestor matches.
		return cs.ToArray();
	}
}
