// Part of the plain stand-in for the Unity engine: touches and keys, fed by the host's typed input.
using System.Collections.Generic;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Ended }

	public enum KeyCode { None = 0, Escape = 27 }

	public struct Touch {
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input {
		// One frame of queued input, in GUI pixels (origin top left).
		class Step {
			public bool touch;
			public TouchPhase phase;
			public Vector2 point, delta;
			public KeyCode key;
			public EventType mouse = EventType.Used;
		}

		static readonly Queue<Step> queue = new Queue<Step>();
		static readonly List<Touch> touches = new List<Touch>();
		static KeyCode keyDown;

		// The mouse event the GUI gets this frame (Used when none), at a GUI point.
		internal static EventType guiEvent = EventType.Used;
		internal static Vector2 guiPoint;

		// Whether typed input is still waiting for its frames.
		public static bool busy { get { return queue.Count > 0; } }

		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch(int index) { return touches[index]; }

		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == keyDown; }

		// A touch at a GUI point: Began with a MouseDown, then Ended with a MouseUp the next frame.
		public static void Tap(float x, float y) {
			Vector2 p = new Vector2(x, y);
			queue.Enqueue(new Step { touch = true, phase = TouchPhase.Began, point = p, mouse = EventType.MouseDown });
			queue.Enqueue(new Step { touch = true, phase = TouchPhase.Ended, point = p, mouse = EventType.MouseUp });
		}

		// A touch that begins at a GUI point, moves by (dx, dy) the next frame (dy > 0 is down), then ends there.
		public static void Swipe(float x, float y, float dx, float dy) {
			Vector2 start = new Vector2(x, y);
			Vector2 end = new Vector2(x + dx, y + dy);
			queue.Enqueue(new Step { touch = true, phase = TouchPhase.Began, point = start, mouse = EventType.MouseDown });
			queue.Enqueue(new Step { touch = true, phase = TouchPhase.Moved, point = end, delta = new Vector2(dx, dy) });
			queue.Enqueue(new Step { touch = true, phase = TouchPhase.Ended, point = end, mouse = EventType.MouseUp });
		}

		// The phone's back key, down for one frame.
		public static void PressBack() {
			queue.Enqueue(new Step { key = KeyCode.Escape });
		}

		internal static void BeginFrame() {
			Clear();
			if (queue.Count == 0) return;
			Step step = queue.Dequeue();
			if (step.touch) {
				touches.Add(new Touch {
					position = new Vector2(step.point.x, Screen.height - step.point.y),
					deltaPosition = new Vector2(step.delta.x, 0f - step.delta.y),
					phase = step.phase
				});
			}
			keyDown = step.key;
			guiEvent = step.mouse;
			guiPoint = step.point;
		}

		internal static void EndFrame() {
			Clear();
		}

		internal static void Reset() {
			queue.Clear();
			Clear();
			GUI.ResetState();
		}

		static void Clear() {
			touches.Clear();
			keyDown = KeyCode.None;
			guiEvent = EventType.Used;
			guiPoint = Vector2.zero;
		}
	}
}
