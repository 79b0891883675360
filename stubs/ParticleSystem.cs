// Stand-in for the engine's ParticleSystem, written from the game's callers: it "plays" for one second, with no particles.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		const float duration = 1f;
		float time;
		[SerializeField] float frameOverTimeMultiplier = 1f, startFrameMultiplier;
		[SerializeField] MinMaxCurve startFrame;

		public bool isPlaying { get; private set; }

		// Like the engine's, Play and Stop also reach the particle systems of the children.
		public void Play() { foreach (var ps in WithChildren()) if (ps.gameObject.running) { ps.time = 0f; ps.isPlaying = true; } }
		public void Stop() { foreach (var ps in WithChildren()) ps.isPlaying = false; }

		List<ParticleSystem> WithChildren()
		{
			var r = new List<ParticleSystem>();
			void Walk(GameObject go)
			{
				foreach (var c in go.components) if (c is ParticleSystem ps && !ps.destroyed) r.Add(ps);
				foreach (var t in go.transform.children) Walk(t.gameObject);
			}
			if (!destroyed) r.Add(this);
			foreach (var t in transform.children) Walk(t.gameObject);
			return r;
		}

		internal override void Refresh() { if (destroyed || !gameObject.running) isPlaying = false; }
		internal override void Tick(float dt) { if (isPlaying && (time += dt) >= duration - 1e-4f) isPlaying = false; }

		public TextureSheetAnimationModule textureSheetAnimation => new TextureSheetAnimationModule(this);

		// A copy that writes through to its system, like the engine's modules.
		public struct TextureSheetAnimationModule
		{
			readonly ParticleSystem ps;
			internal TextureSheetAnimationModule(ParticleSystem ps) { this.ps = ps; }
			public float frameOverTimeMultiplier { get => ps.frameOverTimeMultiplier; set => ps.frameOverTimeMultiplier = value; }
			public MinMaxCurve startFrame { get => ps.startFrame; set => ps.startFrame = value; }
			public float startFrameMultiplier { get => ps.startFrameMultiplier; set => ps.startFrameMultiplier = value; }
		}

		public struct MinMaxCurve
		{
			public MinMaxCurve(float constant) { this.constant = constant; }
			public float constant { get; set; }
		}
	}
}
