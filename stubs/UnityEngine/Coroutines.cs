// Stand-in for the Unity engine: coroutines and what they can wait for.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool done;
		object wait;
		int frame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Ready()
		{
			if (frame >= Time.frames) return false;
			// Waits are counted in frames at a fixed 30 per second, so WaitForSeconds(1) resumes
			// 30 frames after the yield, unlike Unity, which measures scaled game time.
			if (wait is WaitForSeconds) return (Time.frames - frame) / 30.0 >= ((WaitForSeconds)wait).seconds - 1e-6;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			if (wait is CustomYieldInstruction) return !((CustomYieldInstruction)wait).keepWaiting;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			return true;
		}

		internal void Advance()
		{
			try { done = !routine.MoveNext(); }
			catch (Exception e) { done = true; Runtime.Fail(e); }
			if (done) return;
			wait = routine.Current;
			frame = Time.frames;
			if (wait is IEnumerator && !(wait is CustomYieldInstruction)) wait = owner.StartCoroutine((IEnumerator)wait);
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : 0f; } }
	}
}
