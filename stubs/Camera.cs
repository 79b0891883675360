// Stand-in for the engine's Camera and Screen, written from the game's callers (orthographic only).
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		[field: SerializeField] public bool orthographic { get; set; } = true;
		[field: SerializeField] public float orthographicSize { get; set; } = 5f;
		public float aspect => (float)Screen.width / Screen.height;

		// The enabled Camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (var go in Engine.objects)
					if (go.running && go.tag == "MainCamera" && go.Get(typeof(Camera)) is Camera c && c.enabled) return c;
				return null;
			}
		}

		// Screen pixels (0,0 bottom left) to a ray along +z from the camera plane.
		public Ray ScreenPointToRay(Vector3 pos)
		{
			Vector3 p = transform.position;
			float h = orthographicSize;
			return new Ray(new Vector3(p.x + (pos.x / Screen.width * 2f - 1f) * h * aspect, p.y + (pos.y / Screen.height * 2f - 1f) * h, p.z), new Vector3(0f, 0f, 1f));
		}

		// z is the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 p = transform.position;
			float h = orthographicSize;
			return new Vector3(((w.x - p.x) / (h * aspect) + 1f) / 2f * Screen.width, ((w.y - p.y) / h + 1f) / 2f * Screen.height, w.z - p.z);
		}
	}

	public sealed class Screen
	{
		// Stand-in: settable (portrait 720 x 1280 by default).
		public static int width { get; set; } = 720;
		public static int height { get; set; } = 1280;
		public static int sleepTimeout { get; set; }
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
