// Stand-in for the engine's coroutines and yield instructions, written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitWhile
	{
		internal readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
	}

	// yield null waits a frame; WaitForSeconds waits that much game time (at least a frame);
	// WaitWhile is checked at once and then each frame; a nested IEnumerator runs in place;
	// a yielded Coroutine is waited for.
	public sealed class Coroutine
	{
		readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		bool waiting;
		object wait;
		long waitFrame;
		double waitUntil;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

		bool Ready()
		{
			switch (wait)
			{
				case WaitWhile w: return !w.predicate();
				case Coroutine c: return c.done;
				case WaitForSeconds _: return Engine.frame > waitFrame && Engine.time >= waitUntil - 1e-5;
				default: return Engine.frame > waitFrame;
			}
		}

		internal void Advance()
		{
			while (!done)
			{
				if (waiting && !Ready()) return;
				waiting = false;
				var top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch { Finish(); throw; }
				if (done) return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) { Finish(); return; }
					continue;
				}
				wait = top.Current;
				if (wait is IEnumerator nested) { stack.Push(nested); continue; }
				waiting = true;
				waitFrame = Engine.frame;
				if (wait is WaitForSeconds w) waitUntil = Engine.time + w.seconds;
			}
		}

		void Finish() { done = true; owner.routines.Remove(this); }
	}
}
