/*
 * GameObject helpers for cloning under a parent, setting a layer through a hierarchy, building a
 * readable hierarchy path and creating a child object carrying a new component. The Clone
 * overloads chain down to the three-argument form, which does the instantiation.
 */
using System;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public static class GameObjectExtensions
{
	public static GameObject Clone( this GameObject go, Transform parent, Vector3 localPosition )
	{
		GameObject clone = Object.Instantiate<GameObject>( go );
		clone.transform.parent        = parent;
		// Setting transform.parent keeps the world position, so localPosition is assigned
		// afterwards to place the clone relative to the new parent.
		clone.transform.localPosition = localPosition;

		return clone;
	}

	public static GameObject Clone( this GameObject go, Transform parent )
	{
		return go.Clone( parent, Vector3.zero );
	}

	public static GameObject Clone( this GameObject go )
	{
		return go.Clone( null );
	}

	public static void SetLayerRecursively( this GameObject gameObject, int layer )
	{
		// get the objects and it's children, not to worry about duplicates since we're just setting the layer
		Transform[] transforms = gameObject.GetComponentsInChildren<Transform>();
		// GetComponentsInChildren includes the object itself but, by default, skips inactive
		// children, which keep their old layer.
		foreach( Transform transform in transforms )
		{
			transform.gameObject.layer = layer;
		}
	}

	public static string GetPath( this GameObject gameObject )
	{
		// Only the nearest 16 names are kept, and "...|" is prepended whenever 16 were collected;
		// C under B under root A gives "A|B|C".
		var pathLimit = 16;

		var hierarchyReverse = new string[pathLimit];
		var transform        = gameObject.transform;
		var i = 0;
		for( ; transform != null && i < pathLimit; transform = transform.parent )
		{
			hierarchyReverse[i++] = transform.name;
		}

		var builder = new StringBuilder();

		if( i == pathLimit )
		{
			builder.Append( "...|" );
		}

		// Names were gathered leaf-first, so they are appended in reverse to read root-first.
		for( var j = i - 1; j >= 0; j-- )
		{
			builder.Append( hierarchyReverse[j] );
			if( j > 0 )
			{
				builder.Append( "|" );
			}
		}

		return builder.ToString();
	}

	public static T CreateChildAndAddComponent<T>( this GameObject gameObject, string name = null ) where T : Component
	{
		if( name == null )
		{
			// typeof(T) formats as the full type name, so a Camera child is named
			// "[UnityEngine.Camera]".
			name = string.Format( "[{0}]", typeof( T ) );
		}

		GameObject child = new GameObject( name )
		{
			transform = { parent = gameObject.transform }
		};
		return child.AddComponent<T>();
	}
}
