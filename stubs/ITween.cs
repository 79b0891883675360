// Stand-in for iTween, written from the game's callers: tweens are stepped by Engine.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps tweens in a static list that Engine.Step advances each frame, whereas the real iTween adds
/// an iTween component to the target.
/// </summary>
public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only two of iTween's ease types exist here.
	/// </summary>
	public enum EaseType { easeOutSine, spring }
	public enum LoopType { none }

	class Tween
	{
		public GameObject target;
		public bool move;
		public object from, to;
		public Vector3 amount, moved;
		public float time, delay, elapsed;
		public string onupdate;
		public EaseType? ease;
	}

	static readonly List<Tween> tweens = new List<Tween>();

	// float or Color from -> to over "time" after "delay"; the "onupdate" method (by name, on the
	// target's behaviours) gets the value each frame.
	public static void ValueTo(GameObject target, Hashtable args) => tweens.Add(Make(target, args, false));
	// Moves the target's transform by "amount" over "time" after "delay".
	public static void MoveBy(GameObject target, Hashtable args) => tweens.Add(Make(target, args, true));
	// Ends that target's tweens.
	public static void Stop(GameObject target) => tweens.RemoveAll(t => ReferenceEquals(t.target, target));

	static Tween Make(GameObject target, Hashtable a, bool move) => new Tween
	{
		target = target, move = move, from = a["from"], to = a["to"],
		amount = a["amount"] is Vector3 v ? v : Vector3.zero,
		time = a["time"] == null ? 1f : Convert.ToSingle(a["time"]),
		delay = a["delay"] == null ? 0f : Convert.ToSingle(a["delay"]),
		onupdate = a["onupdate"] as string,
		ease = a["easetype"] as EaseType?,
	};

	static float Ease(EaseType? e, float p)
	{
		switch (e)
		{
			case EaseType.easeOutSine: return (float)Math.Sin(p * Math.PI / 2);
			case EaseType.spring: return (float)((Math.Sin(p * Math.PI * (0.2 + 2.5 * p * p * p)) * Math.Pow(1 - p, 2.2) + p) * (1 + 1.2 * (1 - p)));
			// With no easetype this stub eases linearly, whereas iTween defaults to easeOutExpo.
			default: return p;
		}
	}

	internal static void StepAll(float dt)
	{
		foreach (var t in tweens.ToArray())
		{
			if (!tweens.Contains(t)) continue;
			if (t.target == null) { tweens.Remove(t); continue; }
			if (!t.target.activeInHierarchy || t.target.isPrefab) continue;
			t.elapsed += dt;
			if (t.elapsed < t.delay) continue;
			float p = t.time <= 0f ? 1f : Math.Min(1f, (t.elapsed - t.delay) / t.time), e = Ease(t.ease, p);
			if (p >= 1f) tweens.Remove(t);
			if (t.move)
			{
				Vector3 want = new Vector3(t.amount.x * e, t.amount.y * e, t.amount.z * e), d = want - t.moved;
				t.target.transform.Translate(d.x, d.y, d.z);
				t.moved = want;
			}
			else if (t.onupdate != null)
			{
				object value = t.from is Color c0 ? (object)Color.LerpUnclamped(c0, (Color)t.to, e)
					: Convert.ToSingle(t.from) + (Convert.ToSingle(t.to) - Convert.ToSingle(t.from)) * e;
				t.target.SendMessage(t.onupdate, value);
			}
		}
	}

	internal static void Clear() => tweens.Clear();
}
