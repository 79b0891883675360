// Stand-in for the engine's renderers, written from the game's callers (nothing is drawn).
namespace UnityEngine
{
	public abstract class Renderer : Component
	{
		[field: SerializeField] public bool enabled { get; set; } = true;
	}

	public class MeshRenderer : Renderer { }

	public sealed class TrailRenderer : Renderer { }
}
