// Stand-in for the engine's Physics.Raycast and colliders, written from the game's callers.
namespace UnityEngine
{
	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
		public Vector3 origin { get; }
		public Vector3 direction { get; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public abstract class Collider : Component
	{
		[field: SerializeField] public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		[field: SerializeField] public Vector3 size { get; set; } = Vector3.one;
	}

	public class Physics
	{
		// Among active, enabled BoxColliders whose box (world position +- size/2, no scale)
		// holds the ray's x,y, the one whose centre is nearest to it wins. Depth and maxDistance are not used.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			float best = float.MaxValue;
			foreach (var go in Engine.objects)
			{
				if (!go.running) continue;
				foreach (var c in go.components)
				{
					if (!(c is BoxCollider b) || !b.enabled || b.destroyed) continue;
					Vector3 p = go.transform.position;
					float dx = ray.origin.x - p.x, dy = ray.origin.y - p.y, d = dx * dx + dy * dy;
					if (Mathf.Abs(dx) <= b.size.x / 2f && Mathf.Abs(dy) <= b.size.y / 2f && d < best) { best = d; hitInfo.collider = b; }
				}
			}
			return !(hitInfo.collider is null);
		}
	}
}
