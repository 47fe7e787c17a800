/*
 * Static helpers that build IEnumerator coroutines for waiting on time, frames, conditions or
 * another coroutine, optionally followed by an action, plus helpers for
 * Resources.UnloadUnusedAssets. The enumerators do nothing until something starts them. The static
 * constructor creates a persistent object carrying a Surrogate component.
 * WaitForCoroutineThenDoAction uses it when given a null host, and the frame-delayed
 * UnloadUnusedAssets always uses it.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Toolbox
{
	public static class Coroutines
	{
		// surrogate
		
		private static MonoBehaviour _surrogate;
		/// <summary>
		/// Set by the static constructor the first time the class is used.
		/// </summary>
		public static MonoBehaviour surrogate { get { return _surrogate; } }

		/// <summary>
		/// A component that only hosts coroutines, since the engine adds no plain MonoBehaviour.
		/// </summary>
		public class Surrogate : MonoBehaviour { }
		
		// coroutines
		
		public static IEnumerator WaitForSecondsOrCondition(float seconds, Func<bool> func)
		{
			// The condition is checked before any yield, so a func that is already true ends this
			// at once. Unscaled delta keeps the countdown running when the time scale is 0.
			while (seconds > 0)
			{
				if (func())
				{
					break;
				}
			
				// Example: 1 second at 60 frames per second yields about 60 times.
				seconds -= Time.unscaledDeltaTime;
				
				yield return null;
			}
		}
		
		public static IEnumerator WaitForSecondsOrConditionThenDoAction(float seconds, Func<bool> func, Action action)
		{
			while (seconds > 0)
			{
				if (func())
				{
					break;
				}
			
				seconds -= Time.unscaledDeltaTime;
				
				yield return null;
			}
			
			action();	
		}

		/// <summary>
		/// The delta is taken after each yield; zero or negative seconds end at once. A custom
		/// deltaTime such as one returning Time.unscaledDeltaTime replaces scaled time.
		/// </summary>
		public static IEnumerator WaitForSeconds(float seconds, Func<float> deltaTime = null)
		{
			float time = seconds;
			while (time > 0)
			{
				yield return null;
				
				time -= (null == deltaTime) ? Time.deltaTime : deltaTime();
			}
		}
		
		public static IEnumerator WaitForSecondsThenDoAction(float seconds, Action action, Func<float> deltaTime = null)
		{
			float time = seconds;
			while (time > 0)
			{
				yield return null;
				
				time -= (null == deltaTime) ? Time.deltaTime : deltaTime();
			}
			
			action();
		}
		
		/// <summary>
		/// With 0 frames the action runs at once; with 3, it runs after three yielded frames.
		/// </summary>
		public static IEnumerator WaitForFramesThenDoAction(uint frames, Action action)
		{
			while (frames > 0)
			{
				yield return null;
				
				--frames;
			}
			
			action();
		}
		
		/// <summary>
		/// A func that is already true runs the action without yielding; one that never turns true
		/// never runs it.
		/// </summary>
		public static IEnumerator WaitForConditionThenDoAction(Func<bool> func, Action action)
		{
			while (!func())
			{
				yield return null;
			}
			
			action();
		}
		
		public static IEnumerator WaitForCoroutineThenDoAction(MonoBehaviour surrogate, IEnumerator coroutine, Action action)
		{
			// The inner coroutine runs on the host while this one waits on it, and the action
			// follows when the inner coroutine completes.
			if (null == surrogate)
				surrogate = Toolbox.Coroutines._surrogate;
			
			yield return surrogate.StartCoroutine(coroutine);
			
			action();
		}
		
		/// <summary>
		/// Calls repeatingAction with 0 at once, then once per frame with elapsed/duration clamped
		/// to 0..1, so the last call gets 1. Example: duration 1 with 0.4 s frames gives 0, 0.4,
		/// 0.8, 1. A duration of 0 or less gives only the 0 call.
		/// </summary>
		public static IEnumerator RepeatActionForDuration(float duration, Action<float> repeatingAction, Func<float> deltaTime = null)
		{
			float time = 0f;
	
			repeatingAction(0);
	
			yield return null;
			
			while (time < duration)
			{
				time += (null == deltaTime) ? Time.deltaTime : deltaTime();
				
				float t = Mathf.Clamp01(time / duration);
				
				repeatingAction(t);
				
				yield return null;
			}
		}
		
		public static IEnumerator RepeatActionForDurationThenDoAction(float duration, Action<float> repeatingAction, Action finalAction, Func<float> deltaTime = null)
		{
			// Steps the inner enumerator by hand and passes each yielded value up, so it needs no
			// host; finalAction runs after the last step.
			IEnumerator coroutine = RepeatActionForDuration(duration, repeatingAction, deltaTime);
			
			while (coroutine.MoveNext())
			{
				yield return coroutine.Current;
			}
			
			finalAction();
		}
		
		// asset bundle helpers
		
		public static IEnumerator UnloadUnusedAssets(int waitFrames, Action onDone = null)
		{	
			while (waitFrames > 0)
			{
				--waitFrames;
				
				yield return null;
			}
			
			// Runs the overload below on the shared surrogate and waits until unloading completes.
			yield return surrogate.StartCoroutine(UnloadUnusedAssets(onDone));
		}
		
		public static IEnumerator UnloadUnusedAssets(Action onDone = null)
		{
                        AsyncOperation op = Resources.UnloadUnusedAssets();
			// Polled once per frame until done; onDone is optional.
			while (!op.isDone)
			{
				yield return null;
			}
			
			if (null != onDone)
				onDone();
		}

		static Coroutines()
		{
			// Created once, the first time any member of the class is used.
			GameObject g = new GameObject("[Toolbox.Coroutines.Surrogate]");
			// Kept through scene loads, so the coroutines started on it later still run.
			GameObject.DontDestroyOnLoad(g);
			_surrogate = g.AddComponent<Surrogate>();
		}
	}
}
