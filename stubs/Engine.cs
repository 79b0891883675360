// Stand-in for the engine's frame loop (the host and tests drive it), written from the game's callers.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> destroyQueue = new List<Object>();
		internal static double time;
		internal static long frame;

		// Set by Application.Quit(); the host ends its loop.
		public static bool quitRequested;

		internal static void QueueDestroy(Object obj) => destroyQueue.Add(obj);

		static List<MonoBehaviour> Behaviours()
		{
			var r = new List<MonoBehaviour>();
			foreach (var go in objects.ToArray())
				if (go.running)
					foreach (var c in go.components) if (c is MonoBehaviour mb && !mb.destroyed) r.Add(mb);
			return r;
		}

		// One frame: time, Start, Update, coroutines, clip/effect timers, tweens, destroys, key presses cleared.
		public static void Step()
		{
			frame++;
			time += Time.deltaTime;
			Input.BeginFrame();
			var live = Behaviours();
			foreach (var mb in live)
				if (mb.enabledState && !mb.destroyed && !mb.started)
				{
					mb.started = true;
					if (Messages.Call(mb, "Start") is IEnumerator e) mb.StartCoroutine(e);
				}
			foreach (var mb in live)
				if (mb.enabledState && !mb.destroyed && mb.started) Messages.Call(mb, "Update");
			foreach (var mb in Behaviours())
				foreach (var co in mb.routines.ToArray()) if (!co.done) co.Advance();
			foreach (var go in objects.ToArray())
				if (go.running) foreach (var c in go.components.ToArray()) c.Tick(Time.deltaTime);
			iTween.StepAll(Time.deltaTime);
			FlushDestroys();
			Input.EndFrame();
		}

		// Stand-in only: sends OnApplicationPause(paused) to the behaviours of active objects.
		public static void ApplicationPause(bool paused)
		{
			foreach (var mb in Behaviours()) Messages.Call(mb, "OnApplicationPause", paused);
		}

		// A fresh world: every object gone at once (no messages), time 0, input and touch events cleared.
		public static void Reset()
		{
			foreach (var go in objects)
			{
				go.destroyed = true;
				foreach (var c in go.components) { c.destroyed = true; (c as MonoBehaviour)?.StopAllCoroutines(); }
			}
			objects.Clear();
			destroyQueue.Clear();
			time = 0;
			frame = 0;
			quitRequested = false;
			Input.Clear();
			iTween.Clear();
			Lean.Touch.LeanTouch.Clear();
		}

		static void FlushDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				var batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (var o in batch) DestroyNow(o);
			}
			objects.RemoveAll(g => g.destroyed);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				go.transform._parent?.children.Remove(go.transform);
				Kill(go);
			}
			else if (o is Component c && !(c is Transform))
			{
				c.destroyed = true;
				c.Refresh();
				c.gameObject.components.Remove(c);
				if (c is MonoBehaviour mb && mb.awake) Messages.Call(mb, "OnDestroy");
			}
			else if (!(o is Component)) o.destroyed = true;
		}

		static void Kill(GameObject go)
		{
			go.destroyed = true;
			foreach (var c in go.components.ToArray())
			{
				c.destroyed = true;
				c.Refresh();
				if (c is MonoBehaviour mb && mb.awake) Messages.Call(mb, "OnDestroy");
			}
			foreach (var t in go.transform.children.ToArray()) Kill(t.gameObject);
		}
	}
}
