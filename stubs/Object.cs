// Stand-in for the engine's Object, ScriptableObject and Instantiate cloning, written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661, SYSLIB0050
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public virtual string name { get => _name; set => _name = value; }

		// A destroyed object compares equal to null and is false in `if (obj)`.
		public static bool operator ==(Object x, Object y)
		{
			bool xn = x is null || x.destroyed, yn = y is null || y.destroyed;
			return xn || yn ? xn && yn : ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) => !(x == y);
		public static implicit operator bool(Object exists) => !(exists is null) && !exists.destroyed;

		// Takes effect at the end of the frame (Engine.Step).
		public static void Destroy(Object obj) { if (!(obj is null)) Engine.QueueDestroy(obj); }

		public static T Instantiate<T>(T original) where T : Object => Cloner.Clone(original, null, default);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Cloner.Clone(original, position, rotation);

		// Active, non-prefab objects only.
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var r = new List<T>();
			foreach (var go in Engine.objects)
				if (go.running)
				{
					if (go is T g) r.Add(g);
					foreach (var c in go.components) if (c is T t && !c.destroyed) r.Add(t);
				}
			return r.ToArray();
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
		/// <summary>
		/// This stub only constructs the instance and sends it no messages. The engine calls Awake
		/// and OnEnable on a new ScriptableObject.
		/// </summary>
		public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
	}

	// Instantiate: copies the tree and the serialized fields (public or [SerializeField], also inside
	// [Serializable] classes, arrays and lists); references into the copied tree point at the copies.
	static class Cloner
	{
		internal static T Clone<T>(T original, Vector3? position, Quaternion rotation) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src is null)
			{
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, map, 0);
				copy.name = original.name + "(Clone)";
				return (T)copy;
			}
			var root = CopyTree(src, map);
			root.name = src.name + "(Clone)";
			foreach (var kv in map)
				if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, map, 0);
			if (position.HasValue) { root.transform.localPosition = position.Value; root.transform.rotation = rotation; }
			root.Refresh();
			return (T)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, autoComponents = src.autoComponents };
			go._active = src._active;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.eulerAngles = src.transform.eulerAngles;
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.gameObject = go;
				go.components.Add(nc);
				map[c] = nc;
			}
			foreach (var t in src.transform.children)
			{
				var child = CopyTree(t.gameObject, map);
				child.transform._parent = go.transform;
				go.transform.children.Add(child.transform);
			}
			return go;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			for (var t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0 || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))) continue;
					if (TryCopy(f.GetValue(src), f.FieldType, map, depth, out var v)) f.SetValue(dst, v);
				}
		}

		static bool TryCopy(object value, Type type, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = value;
			if (type.IsValueType || type == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(type))
			{
				if (value is Object o && map.TryGetValue(o, out var m)) result = m;
				return true;
			}
			// A null array, list or [Serializable] object stays null in the copy here. The
			// engine's serialization gives the copy an empty array or list, or a new default
			// object, instead.
			if (depth > 10 || value == null) return value == null;
			if (type.IsArray && type.GetArrayRank() == 1)
			{
				var et = type.GetElementType();
				var a = (Array)value;
				var na = Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++) if (TryCopy(a.GetValue(i), et, map, depth + 1, out var e)) na.SetValue(e, i);
				result = na;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var et = type.GetGenericArguments()[0];
				var nl = (IList)Activator.CreateInstance(type);
				foreach (var x in (IList)value) nl.Add(TryCopy(x, et, map, depth + 1, out var e) ? e : null);
				result = nl;
				return true;
			}
			if (type.IsClass && (type.Attributes & TypeAttributes.Serializable) != 0 && !(type.Namespace ?? "").StartsWith("System") && !typeof(Delegate).IsAssignableFrom(type))
			{
				var copy = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, copy, map, depth + 1);
				result = copy;
				return true;
			}
			return false;
		}
	}
}
