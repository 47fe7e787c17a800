/*
 * Random booleans and random elements from arrays or lists via UnityEngine.Random. Each array or
 * list overload narrows to the (start, count) form, which picks from that slice.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Toolbox
{
	public static class RandomHelper
	{
		public static bool RandomBool()
		{
			return Random.value < 0.5f;
		}

		/// <summary>
		/// params lets callers list candidates inline, as in RandomValue(1, 5, 9).
		/// </summary>
		public static T RandomValue<T>( params T[] p )
		{
			return RandomElement( p );
		}

		// arrays
		public static T RandomElement<T>( T[] p )
		{
			return RandomElement( p, p.Length );
		}

		public static T RandomElement<T>( T[] p, int count )
		{
			return RandomElement( p, 0, count );
		}

		public static T RandomElement<T>( T[] p, int start, int count )
		{
			// The integer Random.Range excludes its max, so start 2, count 3 yields index 2, 3 or
			// 4.
			int index = Random.Range( start, start + count );
			return p[index];
		}

		// lists
		public static T RandomElement<T>( List<T> list )
		{
			return RandomElement( list, list.Count );
		}

		public static T RandomElement<T>( List<T> list, int count )
		{
			return RandomElement( list, 0, count );
		}

		public static T RandomElement<T>( List<T> list, int start, int count )
		{
			// Same slice rule as the array version: indices start to start + count - 1.
			int index = Random.Range( start, start + count );
			return list[index];
		}
	}
}
