// Stand-in for Lean Touch, written from the game's callers: a LeanTouch component turns the mouse into one finger.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Touch
{
	public class LeanFinger
	{
		internal Vector2 start, screen;
		internal float startTime;
		internal bool set;
		internal readonly List<(float time, Vector2 pos)> snapshots = new List<(float, Vector2)>();

		// On release: where the finger is less where it was SwipeThreshold seconds earlier.
		public Vector2 SwipeScreenDelta { get; internal set; }
	}

	public class LeanTouch : MonoBehaviour
	{
		// Tap: released within 0.3 s of the press, having moved less than 20 px.
		// Swipe: released having moved more than 100 px in its last 0.3 s.
		const float TapThreshold = 0.3f, TapMove = 20f, SwipeThreshold = 0.3f, SwipeMove = 100f;

		public static Action<LeanFinger> OnFingerTap;
		public static Action<LeanFinger> OnFingerSwipe;

		static readonly List<LeanFinger> fingers = new List<LeanFinger>();
		static long lastFrame = -1;

		// The fingers down now, and one released this frame.
		public static List<LeanFinger> GetFingers(bool ignoreGuiFingers, int requiredFingerCount = 0) =>
			requiredFingerCount > 0 && fingers.Count != requiredFingerCount ? new List<LeanFinger>() : new List<LeanFinger>(fingers);

		void Update()
		{
			if (lastFrame == Engine.frame) return;
			lastFrame = Engine.frame;
			fingers.RemoveAll(f => !f.set);
			float now = Time.time;
			var p = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			var finger = fingers.Count > 0 ? fingers[0] : null;
			if (Input.GetMouseButton(0))
			{
				if (finger == null) fingers.Add(finger = new LeanFinger { start = p, startTime = now, set = true });
				finger.screen = p;
				finger.snapshots.Add((now, p));
			}
			else if (finger != null)
			{
				finger.set = false;
				finger.screen = p;
				Vector2 old = finger.start;
				foreach (var s in finger.snapshots) if (s.time <= now - SwipeThreshold) old = s.pos;
				finger.SwipeScreenDelta = new Vector2(p.x - old.x, p.y - old.y);
				float mx = p.x - finger.start.x, my = p.y - finger.start.y;
				Vector2 sd = finger.SwipeScreenDelta;
				if (now - finger.startTime <= TapThreshold && mx * mx + my * my < TapMove * TapMove) OnFingerTap?.Invoke(finger);
				else if (sd.x * sd.x + sd.y * sd.y > SwipeMove * SwipeMove) OnFingerSwipe?.Invoke(finger);
			}
		}

		internal static void Clear()
		{
			OnFingerTap = null;
			OnFingerSwipe = null;
			fingers.Clear();
			lastFrame = -1;
		}
	}
}
