// Stand-in for the Unity engine (not Unity itself): coroutines and what they can wait for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Polled each frame while keepWaiting is true.</summary>
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : 0f; } }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	/// <summary>
	/// A running coroutine: a stack of iterators (a yielded IEnumerator runs nested) and what the top
	/// one waits for.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly string methodName;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waitFor;
		int waitFrame;
		float waitUntil;
		internal bool done;
		bool started;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.methodName = methodName;
			stack.Push(routine);
		}

		internal bool Runs(IEnumerator routine) { return stack.Contains(routine); }

		bool Waiting()
		{
			if (waitFor == null) return StandIn.frame <= waitFrame;
			if (waitFor is WaitForSeconds) return Time.time < waitUntil;
			if (waitFor is AsyncOperation) return !((AsyncOperation)waitFor).isDone;
			if (waitFor is Coroutine) return !((Coroutine)waitFor).done;
			return StandIn.frame <= waitFrame;
		}

		/// <summary>Runs the coroutine on to its next wait; marks it done at its end.</summary>
		internal void Advance()
		{
			if (done || (started && Waiting())) return;
			started = true;
			try
			{
				while (stack.Count > 0)
				{
					IEnumerator top = stack.Peek();
					if (!top.MoveNext())
					{
						stack.Pop();
						continue;
					}
					object current = top.Current;
					if (current is IEnumerator)
					{
						stack.Push((IEnumerator)current);
						continue;
					}
					waitFor = current;
					waitFrame = StandIn.frame;
					if (current is WaitForSeconds) waitUntil = Time.time + ((WaitForSeconds)current).seconds;
					return;
				}
			}
			catch (Exception e)
			{
				StandIn.Report(e);
			}
			done = true;
		}
	}
}
