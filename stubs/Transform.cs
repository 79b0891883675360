// Stand-in for the engine's Transform, written from the game's callers.
// World position = parent's position + localPosition; parent rotation and scale are not applied.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 _euler;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 position
		{
			get => _parent is null ? localPosition : _parent.position + localPosition;
			set => localPosition = _parent is null ? value : value - _parent.position;
		}
		// Stored in 0..360 like the engine's.
		public Vector3 eulerAngles { get => _euler; set => _euler = new Vector3(Deg(value.x), Deg(value.y), Deg(value.z)); }
		public Quaternion rotation { get => Quaternion.Euler(_euler); set => eulerAngles = value.ToEuler(); }
		static float Deg(float a) { a %= 360f; return a < 0 ? a + 360f : a; }

		// Keeps localPosition.
		public Transform parent { get => _parent; set => SetParent(value); }
		public void SetParent(Transform p)
		{
			if (ReferenceEquals(_parent, p)) return;
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
			gameObject.Refresh();
		}

		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public void Translate(float x, float y, float z) => localPosition = localPosition + new Vector3(x, y, z);
	}
}
