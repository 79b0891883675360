// Stand-in for the engine's GameObject, written from the game's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool _active = true;
		bool _isPrefab;

		public string tag { get; set; } = "Untagged";
		// Stand-in only: GetComponent<T>/GetComponentInChildren<T> that find no T add one (a scene object
		// holds what its scripts fetch). onAutoComponent sees each such component before its Awake/OnEnable.
		public bool autoComponents { get; set; }
		public static Action<Component> onAutoComponent;
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		// Stand-in only: a prefab and its children take no part in the frame loop, messages, Find or raycasts.
		public bool isPrefab { get => _isPrefab; set { _isPrefab = value; Refresh(); } }
		internal bool inPrefab => _isPrefab || (!(transform._parent is null) && transform._parent.gameObject.inPrefab);
		internal bool running => activeInHierarchy && !inPrefab;

		public bool activeSelf => _active;
		public bool activeInHierarchy => _active && !destroyed && (transform._parent is null || transform._parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (_active == value) return;
			_active = value;
			Refresh();
		}

		// Brings every component below here in line with the hierarchy: Awake/OnEnable/OnDisable, stops.
		internal void Refresh()
		{
			foreach (var c in components.ToArray()) c.Refresh();
			foreach (var t in transform.children.ToArray()) t.gameObject.Refresh();
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type componentType) => Add(componentType, false);

		internal Component Add(Type type, bool auto)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var rt in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (rt != null && Get(rt) is null) Add(rt, auto);
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (auto) onAutoComponent?.Invoke(c);
			c.Refresh();
			return c;
		}

		internal Component Get(Type t)
		{
			foreach (var c in components) if (!c.destroyed && t.IsInstanceOfType(c)) return c;
			return null;
		}

		Component FindInChildren(Type t)
		{
			var c = Get(t);
			if (!(c is null)) return c;
			foreach (var ch in transform.children)
				if (!((c = ch.gameObject.FindInChildren(t)) is null)) return c;
			return null;
		}

		Component Auto(Component found, Type t) =>
			found is null && autoComponents && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract ? Add(t, true) : found;

		public T GetComponent<T>() => (T)(object)Auto(Get(typeof(T)), typeof(T));
		// Self first, then children depth first (inactive ones too).
		public T GetComponentInChildren<T>() => (T)(object)Auto(FindInChildren(typeof(T)), typeof(T));

		// Calls the method on every MonoBehaviour of this object: with the argument if it takes one
		// parameter, without if it takes none.
		public void SendMessage(string methodName, object value)
		{
			if (!running) return;
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) Messages.Send(mb, methodName, value);
		}
	}
}
