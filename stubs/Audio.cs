// Stand-in for the engine's audio, written from the game's callers: a source "plays" for its clip's length, silently.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		// Stand-in: settable (1 s unless set).
		[field: SerializeField] public float length { get; set; } = 1f;
	}

	public sealed class AudioSource : Behaviour
	{
		[field: SerializeField] public AudioClip clip { get; set; }
		[field: SerializeField] public bool loop { get; set; }
		[field: SerializeField] public float pitch { get; set; } = 1f;
		// Stored only: nothing plays by itself.
		[field: SerializeField] public bool playOnAwake { get; set; } = true;
		[field: SerializeField] public float volume { get; set; } = 1f;
		float time;

		public bool isPlaying { get; private set; }

		// Plays the clip for its length (1 s if it has none); looping plays until Stop. No clip, no play.
		public void Play()
		{
			if (clip == null || !enabled || destroyed || !gameObject.running) return;
			time = 0f;
			isPlaying = true;
		}
		public void Stop() => isPlaying = false;

		internal override void Refresh() { if (destroyed || !enabled || !gameObject.running) Stop(); }
		internal override void Tick(float dt)
		{
			if (isPlaying && !loop && (time += dt) >= (clip == null || clip.length <= 0f ? 1f : clip.length) - 1e-4f) Stop();
		}
	}
}
