// Stand-in for the engine's Animation, written from the game's callers: named clips play for their length; no curves are sampled.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		// Stand-in: settable (1 s unless set).
		[field: SerializeField] public float length { get; set; } = 1f;
	}

	[Serializable]
	public sealed class AnimationState
	{
		[SerializeField] internal string name;
		[SerializeField] internal AnimationClip clip;
		[field: SerializeField] public int layer { get; set; }
		internal float time;
		internal bool playing;
	}

	public sealed class Animation : Behaviour
	{
		[SerializeField] List<AnimationState> states = new List<AnimationState>();
		[field: SerializeField] public AnimationClip clip { get; set; }

		AnimationState State(string name) => states.Find(s => s.name == name);

		// null for a name that has no clip.
		public AnimationState this[string name] => State(name);
		public AnimationClip GetClip(string name) => State(name)?.clip;

		public void AddClip(AnimationClip clip, string newName)
		{
			var s = State(newName);
			if (s == null) states.Add(new AnimationState { name = newName, clip = clip });
			else s.clip = clip;
		}

		// Plays `clip` (added under its own name if it is not there yet).
		public bool Play()
		{
			if (clip == null) return false;
			if (State(clip.name)?.clip != clip) AddClip(clip, clip.name);
			return Play(clip.name);
		}

		// Stops the others of the same layer. False for an unknown name, or when off/inactive.
		public bool Play(string animation)
		{
			var s = State(animation);
			if (s == null || s.clip == null || !enabled || destroyed || !gameObject.running) return false;
			foreach (var o in states) if (o.layer == s.layer) o.playing = false;
			s.time = 0f;
			s.playing = true;
			return true;
		}

		public bool isPlaying => states.Exists(s => s.playing);
		public bool IsPlaying(string name) => State(name)?.playing == true;
		public void Stop() { foreach (var s in states) s.playing = false; }

		internal override void Refresh() { if (destroyed || !enabled || !gameObject.running) Stop(); }
		internal override void Tick(float dt)
		{
			foreach (var s in states)
				if (s.playing && (s.time += dt) >= (s.clip == null ? 0f : s.clip.length) - 1e-4f) s.playing = false;
		}
	}
}
