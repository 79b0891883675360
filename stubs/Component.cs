// Stand-in for the engine's Component and Behaviour, written from the game's callers.
namespace UnityEngine
{
	public abstract class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		// Called when the object's place in the hierarchy, its active state or its life changes.
		internal virtual void Refresh() { }
		// Called once a frame (after coroutines) while the object is active: clip and effect timers.
		internal virtual void Tick(float dt) { }
	}

	public abstract class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled
		{
			get => m_Enabled;
			set { if (m_Enabled == value) return; m_Enabled = value; Refresh(); }
		}
	}
}
