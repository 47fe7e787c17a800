/*
 * Wraps Unity's Debug logging, prefixing each message with the frame count and a local timestamp
 * and optionally attaching a context object. Each public method carries Conditional("ENABLED"), so
 * its calls, arguments included, are compiled out unless the calling code defines ENABLED.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

namespace Toolbox
{
	public static class Log
	{
		[Conditional("ENABLED")]
		public static void Info( object s, params object[] p )
		{
			// With no extra arguments, s is logged as-is, so braces in it are not read as format
			// items.
			if( p.Length == 0 )
			{
				Debug.Log( AddPrefix( s ) );
			}
			else
			{
				// The last argument serves both as a format argument and, if it is a
				// UnityEngine.Object, as the console context; Info("hit {0}", go) formats go and
				// links the entry to it.
				if( s is string ) s = string.Format( s as string, p );
				Debug.Log( AddPrefix( s ), ObjectFromLastParam( p ) );
			}
		}

		[Conditional("ENABLED")]
		public static void Warning( object s, params object[] p )
		{
			if( p.Length == 0 )
			{
				Debug.LogWarning( AddPrefix( s ) );
			}
			else
			{
				if( s is string ) s = string.Format( s as string, p );
				Debug.LogWarning( AddPrefix( s ), ObjectFromLastParam( p ) );
			}
		}

		[Conditional("ENABLED")]
		public static void Error( object s, params object[] p )
		{
			if( p.Length == 0 )
			{
				Debug.LogError( AddPrefix( s ) );
			}
			else
			{
				if( s is string ) s = string.Format( s as string, p );
				Debug.LogError( AddPrefix( s ), ObjectFromLastParam( p ) );
			}
		}

		static string AddPrefix( object s )
		{
			var     now       = System.DateTime.Now;
			// Frame 120 at 7 ms past a second gives "[120--<long time>.007] msg"; ToLongTimeString
			// follows the current culture.
			string  timeStamp = string.Format( "{0}.{1:000}", now.ToLongTimeString(), now.Millisecond );
			return  string.Format( "[{0}--{1}] {2}", Time.frameCount, timeStamp, s );
		}

		static Object ObjectFromLastParam( params object[] p )
		{
			Object result = null;
			if( p.Length > 0 )
			{
				// A last argument that is not a UnityEngine.Object gives a null context.
				result = p[p.Length - 1] as Object;
			}
			return result;
		}
	}
}
