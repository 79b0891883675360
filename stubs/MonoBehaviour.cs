// Stand-in for the engine's MonoBehaviour and its messages (found by name, private ones too), written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public abstract class MonoBehaviour : Behaviour
	{
		bool awoken;
		internal bool started, enabledState;
		internal readonly List<Coroutine> routines = new List<Coroutine>();

		// Awake when first on an active object, then OnEnable; OnDisable when it or its object goes off.
		// Coroutines stop when the object is deactivated or destroyed.
		internal override void Refresh()
		{
			bool run = !destroyed && gameObject.running;
			if (run && !awoken)
			{
				awoken = true;
				Messages.Call(this, "Awake");
				run = !destroyed && gameObject.running;
			}
			if (!run) StopAllCoroutines();
			bool en = run && enabled;
			if (en == enabledState) return;
			enabledState = en;
			Messages.Call(this, en ? "OnEnable" : "OnDisable");
		}

		internal bool awake => awoken;

		// Does not start on an inactive object; the part up to the first yield runs now.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null || destroyed || !gameObject.running) return null;
			var co = new Coroutine(this, routine);
			routines.Add(co);
			co.Advance();
			return co;
		}

		public void StopAllCoroutines()
		{
			foreach (var co in routines) co.done = true;
			routines.Clear();
		}
	}

	static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, int argc)
		{
			if (cache.TryGetValue((type, name, argc), out var m)) return m;
			for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == argc) { m = mi; break; }
			return cache[(type, name, argc)] = m;
		}

		static object Invoke(MethodInfo m, object target, object[] args) =>
			m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);

		internal static object Call(MonoBehaviour mb, string name, params object[] args)
		{
			var m = Find(mb.GetType(), name, args.Length);
			return m == null ? null : Invoke(m, mb, args.Length == 0 ? null : args);
		}

		internal static void Send(MonoBehaviour mb, string name, object value)
		{
			var m = Find(mb.GetType(), name, 1);
			if (m != null) Invoke(m, mb, new[] { value });
			else if ((m = Find(mb.GetType(), name, 0)) != null) Invoke(m, mb, null);
		}
	}
}
