// Stand-in for the engine's Input, written from the game's callers: the host sets the mouse and presses keys.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { A = 97, D = 100, S = 115, Escape = 27 }
	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public TouchPhase phase { get; }
		public Vector2 position { get; }
	}

	public class Input
	{
		static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static Vector3 mouse;
		static bool held;

		public static Vector3 mousePosition => mouse;
		public static int touchCount => 0;
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static Touch GetTouch(int index) => throw new ArgumentOutOfRangeException(nameof(index), "there are no touches");
		// Clears this frame's key presses.
		public static void ResetInputAxes() => down.Clear();

		// Stand-in only (host): the mouse in screen pixels and whether the left button is held.
		public static void SetMouse(Vector3 screenPosition, bool held) { mouse = screenPosition; Input.held = held; }
		// Stand-in only (host): GetKeyDown(key) is true during the next Engine.Step only.
		public static void PressKey(KeyCode key) => pending.Add(key);

		internal static void BeginFrame() { down.UnionWith(pending); pending.Clear(); }
		internal static void EndFrame() => down.Clear();
		internal static void Clear() { pending.Clear(); down.Clear(); mouse = default; held = false; }
	}
}
