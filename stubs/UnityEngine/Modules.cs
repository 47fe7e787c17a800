// Stand-in for the Unity engine: UnityEvent, SceneManager and the UI Graphic/Text types.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

	public abstract class UnityEvent<T0, T1, T2>
	{
		readonly List<UnityAction<T0, T1, T2>> calls = new List<UnityAction<T0, T1, T2>>();

		public void AddListener(UnityAction<T0, T1, T2> call) { calls.Add(call); }
		public void Invoke(T0 arg0, T1 arg1, T2 arg2) { foreach (UnityAction<T0, T1, T2> c in calls.ToArray()) c(arg0, arg1, arg2); }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene { }

	public class SceneManager
	{
		/// <summary>
		/// The returned operation's progress stays 0 until the queued load runs at frame end,
		/// unlike Unity, which reports partial progress.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			AsyncOperation op = new AsyncOperation();
			Runtime.loads.Add((sceneName, mode == LoadSceneMode.Additive, op));
			return op;
		}
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
	}

	public class Text : Graphic { }
}
