// Stand-in for the engine's Time, written from the game's callers (fixed 1/60 s frames, driven by Engine.Step).
namespace UnityEngine
{
	public class Time
	{
		public static float time => (float)Engine.time;
		public static float deltaTime => 1f / 60f;
	}
}
