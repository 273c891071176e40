// Part of the plain stand-in for the Unity engine: the immediate-mode GUI, its layout, and a record of what it drew.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum EventType { MouseDown = 0, MouseUp = 1, Repaint = 7, Layout = 8, Used = 12 }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Event {
		EventType eventType;
		internal Vector2 mousePosition;

		internal Event(EventType type, Vector2 point) {
			eventType = type;
			mousePosition = point;
		}

		public static Event current { get { return GUI.currentEvent; } }
		public EventType type { get { return eventType; } }

		internal void Use() { eventType = EventType.Used; }
	}

	public class GUIContent {
		public string text = "";
		public Texture image;

		public GUIContent() {}
		public GUIContent(string text) { this.text = text ?? ""; }
		public GUIContent(Texture image) { this.image = image; }
	}

	[Serializable]
	public class GUIStyleState {
		public Texture2D background;
		public Color textColor = Color.black;
	}

	[Serializable]
	public class GUIStyle {
		public string name = "";
		public int fontSize;
		public TextAnchor alignment;
		public bool wordWrap;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();

		public GUIStyle() {}

		// Text is fontSize/2 wide a character and 1.2 * fontSize high a line; font size 0 is the default 13.
		public Vector2 CalcSize(GUIContent content) {
			float size = fontSize > 0 ? fontSize : 13;
			string text = content == null || content.text == null ? "" : content.text;
			Texture image = content == null ? null : content.image;
			if (text.Length == 0 && image != null) return new Vector2(image.width, image.height);
			string[] lines = text.Split('\n');
			int longest = 0;
			foreach (string line in lines) longest = Math.Max(longest, line.Length);
			float width = longest * size * 0.5f;
			float height = lines.Length * size * 1.2f;
			if (image != null) {
				width += image.width;
				height = Math.Max(height, image.height);
			}
			return new Vector2(width, height);
		}
	}

	public struct Matrix4x4 {
		public float m00, m01, m02, m03;
		public float m10, m11, m12, m13;
		public float m20, m21, m22, m23;
		public float m30, m31, m32, m33;

		public static Matrix4x4 identity {
			get { return new Matrix4x4 { m00 = 1f, m11 = 1f, m22 = 1f, m33 = 1f }; }
		}

		float[] ToArray() {
			return new[] { m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33 };
		}

		static Matrix4x4 FromArray(float[] a) {
			return new Matrix4x4 {
				m00 = a[0], m01 = a[1], m02 = a[2], m03 = a[3],
				m10 = a[4], m11 = a[5], m12 = a[6], m13 = a[7],
				m20 = a[8], m21 = a[9], m22 = a[10], m23 = a[11],
				m30 = a[12], m31 = a[13], m32 = a[14], m33 = a[15]
			};
		}

		public static Matrix4x4 operator *(Matrix4x4 lhs, Matrix4x4 rhs) {
			float[] a = lhs.ToArray(), b = rhs.ToArray(), r = new float[16];
			for (int row = 0; row < 4; row++)
				for (int col = 0; col < 4; col++) {
					float sum = 0f;
					for (int k = 0; k < 4; k++) sum += a[row * 4 + k] * b[k * 4 + col];
					r[row * 4 + col] = sum;
				}
			return FromArray(r);
		}

		public Vector3 MultiplyPoint(Vector3 p) {
			float x = m00 * p.x + m01 * p.y + m02 * p.z + m03;
			float y = m10 * p.x + m11 * p.y + m12 * p.z + m13;
			float z = m20 * p.x + m21 * p.y + m22 * p.z + m23;
			float w = m30 * p.x + m31 * p.y + m32 * p.z + m33;
			if (w != 0f && w != 1f) { x /= w; y /= w; z /= w; }
			return new Vector3(x, y, z);
		}

		// The inverse, or the zero matrix when there is none.
		public Matrix4x4 inverse {
			get {
				float[] m = ToArray();
				double[,] a = new double[4, 8];
				for (int r = 0; r < 4; r++) {
					for (int c = 0; c < 4; c++) a[r, c] = m[r * 4 + c];
					a[r, 4 + r] = 1.0;
				}
				for (int c = 0; c < 4; c++) {
					int pivot = c;
					for (int r = c + 1; r < 4; r++) if (Math.Abs(a[r, c]) > Math.Abs(a[pivot, c])) pivot = r;
					if (Math.Abs(a[pivot, c]) < 1e-12) return new Matrix4x4();
					for (int k = 0; k < 8; k++) { double t = a[c, k]; a[c, k] = a[pivot, k]; a[pivot, k] = t; }
					double d = a[c, c];
					for (int k = 0; k < 8; k++) a[c, k] /= d;
					for (int r = 0; r < 4; r++) {
						if (r == c || a[r, c] == 0.0) continue;
						double f = a[r, c];
						for (int k = 0; k < 8; k++) a[r, k] -= f * a[c, k];
					}
				}
				float[] result = new float[16];
				for (int r = 0; r < 4; r++)
					for (int c = 0; c < 4; c++) result[r * 4 + c] = (float)a[r, 4 + c];
				return FromArray(result);
			}
		}

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) {
			float xx = q.x * q.x, yy = q.y * q.y, zz = q.z * q.z;
			float xy = q.x * q.y, xz = q.x * q.z, yz = q.y * q.z;
			float wx = q.w * q.x, wy = q.w * q.y, wz = q.w * q.z;
			return new Matrix4x4 {
				m00 = (1f - 2f * (yy + zz)) * s.x, m01 = 2f * (xy - wz) * s.y, m02 = 2f * (xz + wy) * s.z, m03 = pos.x,
				m10 = 2f * (xy + wz) * s.x, m11 = (1f - 2f * (xx + zz)) * s.y, m12 = 2f * (yz - wx) * s.z, m13 = pos.y,
				m20 = 2f * (xz - wy) * s.x, m21 = 2f * (yz + wx) * s.y, m22 = (1f - 2f * (xx + yy)) * s.z, m23 = pos.z,
				m33 = 1f
			};
		}

		internal bool isIdentity { get { return this == identity; } }

		public static bool operator ==(Matrix4x4 a, Matrix4x4 b) {
			float[] x = a.ToArray(), y = b.ToArray();
			for (int i = 0; i < 16; i++) if (x[i] != y[i]) return false;
			return true;
		}
		public static bool operator !=(Matrix4x4 a, Matrix4x4 b) { return !(a == b); }
		public override bool Equals(object other) { return other is Matrix4x4 m && this == m; }
		public override int GetHashCode() { return m00.GetHashCode() ^ m11.GetHashCode() << 2 ^ m03.GetHashCode() >> 2 ^ m13.GetHashCode(); }
	}

	public sealed class GUILayoutOption {
		internal readonly bool width;
		internal readonly float value;
		internal GUILayoutOption(bool width, float value) { this.width = width; this.value = value; }
	}

	public static class GUIUtility {
		public static int hotControl { get; set; }

		// Rotates the GUI drawn after it by angle degrees (clockwise on screen) about a point of the current group.
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) {
			Vector2 p = GUI.Unclip(pivotPoint);
			double half = angle * Math.PI / 360.0;
			Quaternion q = new Quaternion(0f, 0f, (float)Math.Sin(half), (float)Math.Cos(half));
			GUI.matrix = Matrix4x4.TRS(new Vector3(p.x, p.y, 0f), q, Vector3.one)
				* Matrix4x4.TRS(new Vector3(-p.x, -p.y, 0f), Quaternion.identity, Vector3.one) * GUI.matrix;
		}

		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) {
			Vector2 p = GUI.Unclip(pivotPoint);
			GUI.matrix = Matrix4x4.TRS(new Vector3(p.x, p.y, 0f), Quaternion.identity, new Vector3(scale.x, scale.y, 1f))
				* Matrix4x4.TRS(new Vector3(-p.x, -p.y, 0f), Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}

	public static class GUILayoutUtility {
		public static Rect GetLastRect() { return GUI.lastLayoutRect; }
	}

	public static class GUI {
		// One thing the last Repaint drew, back to front: rect is its visible part in screen GUI pixels
		// (origin top left) after groups, areas and GUI.matrix; text is the content's text, else its
		// texture's name, else the style's name.
		public class Drawn {
			public string kind;          // "Button", "Label", "Texture", "Box"
			public Rect rect;
			public string text;
			public string image;         // the content's texture name, or null
			public string style;         // the style's name, "" when drawn without one
			public bool styled;          // drawn with a style the script passed
			public int depth;
			public Color color;
			public string script;        // the class of the script that drew it

			public override string ToString() {
				return kind + " \"" + text + "\" " + rect;
			}
		}

		public static readonly List<Drawn> drawn = new List<Drawn>();

		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static int depth { get; set; }

		internal static Event currentEvent;

		// A group or area: its origin and the clip (both before GUI.matrix, from the screen's top left).
		struct Frame {
			public Vector2 origin;
			public Rect clip;
		}

		static readonly Rect everywhere = new Rect(-1e9f, -1e9f, 2e9f, 2e9f);
		static readonly List<Frame> frames = new List<Frame>();
		static readonly GUIStyle labelStyle = new GUIStyle { name = "label" };
		static readonly GUIStyle noStyle = new GUIStyle { name = "" };

		static MonoBehaviour script;
		static int scriptNumber, controlCount, nextScriptNumber;
		static readonly Dictionary<MonoBehaviour, int> depths = new Dictionary<MonoBehaviour, int>(ReferenceEqualityComparer.Instance);
		static readonly Dictionary<MonoBehaviour, int> numbers = new Dictionary<MonoBehaviour, int>(ReferenceEqualityComparer.Instance);

		// The player loop -------------------------------------------------------------------

		// Runs OnGUI of the given scripts: Layout, the pending mouse event if any, then Repaint.
		internal static void RunFrame(List<MonoBehaviour> scripts) {
			Prune();
			foreach (MonoBehaviour s in scripts)
				if (!numbers.ContainsKey(s)) numbers[s] = ++nextScriptNumber;
			Pass(scripts, EventType.Layout, Vector2.zero);
			EventType input = Input.guiEvent;
			if (input == EventType.MouseDown || input == EventType.MouseUp) {
				bool used = Pass(scripts, input, Input.guiPoint);
				if (input == EventType.MouseUp) GUIUtility.hotControl = 0;
				// A control that took the event may have changed what the scripts lay out.
				if (used) Pass(scripts, EventType.Layout, Vector2.zero);
			}
			drawn.Clear();
			Pass(scripts, EventType.Repaint, Input.guiPoint);
		}

		internal static void ResetState() {
			drawn.Clear();
			depths.Clear();
			numbers.Clear();
			layouts.Clear();
			frames.Clear();
			layoutStack.Clear();
			nextScriptNumber = 0;
			currentEvent = null;
			script = null;
			GUIUtility.hotControl = 0;
			color = Color.white;
			matrix = Matrix4x4.identity;
			depth = 0;
		}

		static void Prune() {
			foreach (MonoBehaviour s in new List<MonoBehaviour>(numbers.Keys)) {
				if (!s.destroyed) continue;
				numbers.Remove(s);
				depths.Remove(s);
				layouts.Remove(s);
			}
		}

		// Calls OnGUI with one event, the lower depth first (Repaint: back to front). True when a control used it.
		static bool Pass(List<MonoBehaviour> scripts, EventType type, Vector2 point) {
			List<KeyValuePair<int, MonoBehaviour>> order = new List<KeyValuePair<int, MonoBehaviour>>();
			for (int i = 0; i < scripts.Count; i++) order.Add(new KeyValuePair<int, MonoBehaviour>(i, scripts[i]));
			order.Sort((a, b) => {
				int c = DepthOf(a.Value).CompareTo(DepthOf(b.Value));
				return c != 0 ? c : a.Key.CompareTo(b.Key);
			});
			if (type == EventType.Repaint) order.Reverse();
			Event e = new Event(type, point);
			try {
				foreach (KeyValuePair<int, MonoBehaviour> entry in order) {
					MonoBehaviour s = entry.Value;
					if (s.destroyed || !s.live) continue;
					CallOnGUI(s, e);
					if (e.type == EventType.Used) return true;
				}
			} finally {
				currentEvent = null;
				script = null;
				frames.Clear();
				layoutStack.Clear();
			}
			return false;
		}

		static int DepthOf(MonoBehaviour s) { return depths.TryGetValue(s, out int d) ? d : 0; }

		static void CallOnGUI(MonoBehaviour s, Event e) {
			currentEvent = e;
			script = s;
			color = Color.white;
			matrix = Matrix4x4.identity;
			depth = DepthOf(s);
			frames.Clear();
			controlCount = 0;
			scriptNumber = numbers.TryGetValue(s, out int n) ? n : 0;
			BeginLayout(s, e.type == EventType.Layout);
			Host.Call(s, "OnGUI", null, false);
			depths[s] = depth;
			EndLayout();
		}

		// Geometry ---------------------------------------------------------------------------

		static Frame Top { get { return frames.Count > 0 ? frames[frames.Count - 1] : new Frame { origin = Vector2.zero, clip = everywhere }; } }

		internal static Vector2 Unclip(Vector2 p) { Vector2 o = Top.origin; return new Vector2(p.x + o.x, p.y + o.y); }

		static void PushClip(Rect r) {
			Frame top = Top;
			Rect moved = new Rect(r.x + top.origin.x, r.y + top.origin.y, r.width, r.height);
			Rect clip;
			if (!Intersect(top.clip, moved, out clip)) clip = new Rect(moved.x, moved.y, 0f, 0f);
			frames.Add(new Frame { origin = new Vector2(moved.x, moved.y), clip = clip });
		}

		static void PopClip() { if (frames.Count > 0) frames.RemoveAt(frames.Count - 1); }

		static bool Intersect(Rect a, Rect b, out Rect result) {
			float x0 = Math.Max(a.x, b.x), y0 = Math.Max(a.y, b.y);
			float x1 = Math.Min(a.x + a.width, b.x + b.width), y1 = Math.Min(a.y + a.height, b.y + b.height);
			result = new Rect(x0, y0, Math.Max(0f, x1 - x0), Math.Max(0f, y1 - y0));
			return x1 >= x0 && y1 >= y0;
		}

		// The visible part of a rect of the current group, on the screen; false when nothing of it shows.
		static bool ScreenRect(Rect r, out Rect result) {
			Frame top = Top;
			Rect moved = new Rect(r.x + top.origin.x, r.y + top.origin.y, r.width, r.height);
			result = moved;
			if (!Intersect(top.clip, moved, out Rect visible) || Lost(moved, visible)) return false;
			if (!matrix.isIdentity) {
				float xMin = float.MaxValue, yMin = float.MaxValue, xMax = float.MinValue, yMax = float.MinValue;
				foreach (Vector2 corner in new[] {
					new Vector2(visible.x, visible.y), new Vector2(visible.x + visible.width, visible.y),
					new Vector2(visible.x, visible.y + visible.height), new Vector2(visible.x + visible.width, visible.y + visible.height) }) {
					Vector3 p = matrix.MultiplyPoint(new Vector3(corner.x, corner.y, 0f));
					xMin = Math.Min(xMin, p.x); yMin = Math.Min(yMin, p.y);
					xMax = Math.Max(xMax, p.x); yMax = Math.Max(yMax, p.y);
				}
				visible = new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
			}
			Rect shown = visible;
			return Intersect(new Rect(0f, 0f, Screen.width, Screen.height), shown, out result) && !Lost(shown, result);
		}

		// Whether clipping took all of a rect's width or height.
		static bool Lost(Rect whole, Rect part) { return (whole.width > 0f && part.width <= 0f) || (whole.height > 0f && part.height <= 0f); }

		// Whether the event's point falls inside a rect of the current group (and inside the groups' clip).
		static bool Hit(Rect r) {
			Vector2 point = currentEvent.mousePosition;
			if (!matrix.isIdentity) {
				Matrix4x4 inverse = matrix.inverse;
				if (inverse == new Matrix4x4()) return false;
				Vector3 p = inverse.MultiplyPoint(new Vector3(point.x, point.y, 0f));
				point = new Vector2(p.x, p.y);
			}
			Frame top = Top;
			if (!Inside(top.clip, point)) return false;
			return Inside(r, new Vector2(point.x - top.origin.x, point.y - top.origin.y));
		}

		static bool Inside(Rect r, Vector2 p) { return p.x >= r.x && p.x < r.x + r.width && p.y >= r.y && p.y < r.y + r.height; }

		static void CheckOnGUI() {
			if (currentEvent == null) throw new ArgumentException("You can only call GUI functions from inside OnGUI.");
		}

		static void Record(string kind, Rect r, GUIContent content, GUIStyle style, bool styled) {
			if (currentEvent.type != EventType.Repaint) return;
			if (!ScreenRect(r, out Rect visible)) return;
			string image = content != null && content.image != null ? content.image.name : null;
			string styleName = styled && style != null ? style.name ?? "" : "";
			string text = content == null || content.text == null ? "" : content.text;
			if (text.Length == 0) text = !string.IsNullOrEmpty(image) ? image : styleName;
			drawn.Add(new Drawn {
				kind = kind,
				rect = visible,
				text = text,
				image = image,
				style = styleName,
				styled = styled,
				depth = depth,
				color = color,
				script = script == null ? "" : script.GetType().Name
			});
		}

		// Controls ---------------------------------------------------------------------------

		internal static bool DoButton(Rect position, GUIContent content, GUIStyle style, bool styled) {
			CheckOnGUI();
			int id = scriptNumber * 100000 + ++controlCount;
			Event e = currentEvent;
			switch (e.type) {
				case EventType.MouseDown:
					if (Hit(position)) {
						GUIUtility.hotControl = id;
						e.Use();
					}
					break;
				case EventType.MouseUp:
					if (GUIUtility.hotControl == id) {
						GUIUtility.hotControl = 0;
						e.Use();
						return Hit(position);
					}
					break;
				case EventType.Repaint:
					Record("Button", position, content, style, styled);
					break;
			}
			return false;
		}

		internal static void DoLabel(Rect position, GUIContent content, GUIStyle style, bool styled) {
			CheckOnGUI();
			Record("Label", position, content, style, styled);
		}

		public static bool Button(Rect position, string text, GUIStyle style) {
			return DoButton(position, new GUIContent(text), style, true);
		}

		public static void Label(Rect position, string text, GUIStyle style) {
			DoLabel(position, new GUIContent(text), style, true);
		}

		public static void Label(Rect position, Texture image) {
			DoLabel(position, new GUIContent(image), labelStyle, false);
		}

		public static void DrawTexture(Rect position, Texture image) {
			CheckOnGUI();
			if (image == null) return;
			Record("Texture", position, new GUIContent(image), noStyle, false);
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) {
			DrawTexture(position, image);
		}

		public static void BeginGroup(Rect position) {
			CheckOnGUI();
			PushClip(position);
		}

		public static void BeginGroup(Rect position, string text) {
			CheckOnGUI();
			if (!string.IsNullOrEmpty(text)) Record("Box", position, new GUIContent(text), noStyle, false);
			PushClip(position);
		}

		public static void BeginGroup(Rect position, GUIStyle style) {
			CheckOnGUI();
			Record("Box", position, new GUIContent(), style, true);
			PushClip(position);
		}

		public static void EndGroup() {
			CheckOnGUI();
			PopClip();
		}

		// Automatic layout -------------------------------------------------------------------
		// The Layout event records each script's elements and computes their rects when its OnGUI
		// returns; the later events of the frame take those rects in the same order.

		internal enum NodeKind { Element, Space, Flexible, Group }

		internal class Node {
			public NodeKind kind;
			public bool vertical, area, fixedWidth, fixedHeight;
			public float width, height, stretchWidth, stretchHeight;
			public Rect rect, areaRect;
			public List<Node> children;
			public int cursor;
			public float next;
		}

		class Layout {
			public Node top;
			public readonly List<Node> areas = new List<Node>();
			public int areaCursor;
		}

		static readonly Dictionary<MonoBehaviour, Layout> layouts = new Dictionary<MonoBehaviour, Layout>(ReferenceEqualityComparer.Instance);
		static readonly List<Node> layoutStack = new List<Node>();
		static readonly Rect dummyRect = new Rect(0f, 0f, 1f, 1f);
		static Layout layout;
		static bool measuring;
		internal static Rect lastLayoutRect = dummyRect;

		static Node NewGroup(bool vertical) { return new Node { kind = NodeKind.Group, vertical = vertical, children = new List<Node>() }; }

		static void BeginLayout(MonoBehaviour s, bool layoutEvent) {
			measuring = layoutEvent;
			layoutStack.Clear();
			lastLayoutRect = dummyRect;
			if (measuring || !layouts.TryGetValue(s, out layout)) {
				layout = new Layout { top = NewGroup(true) };
				layout.top.rect = new Rect(0f, 0f, Screen.width, Screen.height);
				if (measuring) layouts[s] = layout;
			} else {
				layout.areaCursor = 0;
				ResetCursors(layout.top);
				foreach (Node a in layout.areas) ResetCursors(a);
			}
			layoutStack.Add(layout.top);
		}

		static void ResetCursors(Node n) {
			n.cursor = 0;
			n.next = 0f;
			if (n.children != null) foreach (Node c in n.children) ResetCursors(c);
		}

		static void EndLayout() {
			if (measuring) {
				Arrange(layout.top, new Rect(0f, 0f, Screen.width, Screen.height));
				foreach (Node a in layout.areas) Arrange(a, new Rect(0f, 0f, a.areaRect.width, a.areaRect.height));
			}
			layoutStack.Clear();
			layout = null;
		}

		static void Measure(Node g) {
			float width = 0f, height = 0f, stretchWidth = 0f, stretchHeight = 0f;
			foreach (Node c in g.children) {
				if (c.kind == NodeKind.Group) Measure(c);
				if (g.vertical) {
					height += c.height;
					width = Math.Max(width, c.width);
					stretchHeight += c.stretchHeight;
					stretchWidth = Math.Max(stretchWidth, c.stretchWidth);
				} else {
					width += c.width;
					height = Math.Max(height, c.height);
					stretchWidth += c.stretchWidth;
					stretchHeight = Math.Max(stretchHeight, c.stretchHeight);
				}
			}
			if (!g.fixedWidth) { g.width = width; g.stretchWidth = Math.Max(1f, stretchWidth); }
			if (!g.fixedHeight) { g.height = height; g.stretchHeight = stretchHeight; }
		}

		// Places a group's children one after the other; the room left goes to them by their stretch
		// (a FlexibleSpace has 10000, a control without a fixed size 1 across its group's direction).
		static void Arrange(Node g, Rect rect) {
			if (g.area || g == layout.top) Measure(g);
			g.rect = rect;
			float total = 0f, stretch = 0f;
			foreach (Node c in g.children) {
				total += g.vertical ? c.height : c.width;
				stretch += g.vertical ? c.stretchHeight : c.stretchWidth;
			}
			float extra = (g.vertical ? rect.height : rect.width) - total;
			float pos = g.vertical ? rect.y : rect.x;
			foreach (Node c in g.children) {
				float main = g.vertical ? c.height : c.width;
				float mainStretch = g.vertical ? c.stretchHeight : c.stretchWidth;
				if (extra > 0f && stretch > 0f) main += extra * mainStretch / stretch;
				float crossRoom = g.vertical ? rect.width : rect.height;
				float crossSize = g.vertical ? c.width : c.height;
				float cross = (g.vertical ? c.stretchWidth : c.stretchHeight) > 0f ? Math.Max(crossRoom, crossSize) : crossSize;
				Rect r = g.vertical ? new Rect(rect.x, pos, cross, main) : new Rect(pos, rect.y, main, cross);
				if (c.kind == NodeKind.Group) Arrange(c, r);
				else c.rect = r;
				pos += main;
			}
		}

		static Node Current {
			get {
				if (layoutStack.Count == 0) {
					CheckOnGUI();
					throw new ArgumentException("GUILayout is only usable inside OnGUI.");
				}
				return layoutStack[layoutStack.Count - 1];
			}
		}

		// Adds a node while measuring; otherwise gives back the matching node of the Layout event,
		// or, when the calls differ from it, places the new node after the previous one.
		static Node Take(Node n) {
			Node g = Current;
			if (measuring) {
				g.children.Add(n);
				lastLayoutRect = dummyRect;
				return n;
			}
			Node found = null;
			if (g.children != null && g.cursor < g.children.Count) {
				Node c = g.children[g.cursor];
				if (c.kind == n.kind && c.vertical == n.vertical && !c.area) { found = c; g.cursor++; }
			}
			if (found == null) {
				found = n;
				float room = g.vertical ? g.rect.width : g.rect.height;
				float cross = (g.vertical ? n.stretchWidth : n.stretchHeight) > 0f ? Math.Max(room, g.vertical ? n.width : n.height) : (g.vertical ? n.width : n.height);
				n.rect = g.vertical ? new Rect(g.rect.x, g.rect.y + g.next, cross, n.height) : new Rect(g.rect.x + g.next, g.rect.y, n.width, cross);
				if (n.children == null && n.kind == NodeKind.Group) n.children = new List<Node>();
			}
			g.next = g.vertical ? found.rect.y + found.rect.height - g.rect.y : found.rect.x + found.rect.width - g.rect.x;
			lastLayoutRect = found.rect;
			return found;
		}

		internal static Rect LayoutRect(GUIContent content, GUIStyle style, GUILayoutOption[] options) {
			CheckOnGUI();
			Vector2 size = (style ?? labelStyle).CalcSize(content);
			Node n = new Node { kind = NodeKind.Element, width = size.x, height = size.y, stretchWidth = 1f };
			ApplyOptions(n, options);
			return Take(n).rect;
		}

		static void ApplyOptions(Node n, GUILayoutOption[] options) {
			if (options == null) return;
			foreach (GUILayoutOption o in options) {
				if (o == null) continue;
				if (o.width) { n.width = o.value; n.fixedWidth = true; n.stretchWidth = 0f; }
				else { n.height = o.value; n.fixedHeight = true; n.stretchHeight = 0f; }
			}
		}

		internal static void LayoutSpace(float pixels) {
			CheckOnGUI();
			bool vertical = Current.vertical;
			Take(new Node { kind = NodeKind.Space, width = vertical ? 0f : pixels, height = vertical ? pixels : 0f });
		}

		internal static void LayoutFlexibleSpace() {
			CheckOnGUI();
			bool vertical = Current.vertical;
			Take(new Node { kind = NodeKind.Flexible, stretchWidth = vertical ? 0f : 10000f, stretchHeight = vertical ? 10000f : 0f });
		}

		internal static void LayoutBeginGroup(bool vertical, GUILayoutOption[] options) {
			CheckOnGUI();
			Node n = NewGroup(vertical);
			n.stretchWidth = 1f;
			ApplyOptions(n, options);
			n = Take(n);
			n.cursor = 0;
			n.next = 0f;
			layoutStack.Add(n);
		}

		internal static void LayoutEndGroup() {
			CheckOnGUI();
			if (layoutStack.Count <= 1 || Current.area) return;
			Node n = Current;
			layoutStack.RemoveAt(layoutStack.Count - 1);
			lastLayoutRect = measuring ? dummyRect : n.rect;
		}

		internal static void LayoutBeginArea(Rect screenRect) {
			CheckOnGUI();
			Node area;
			if (measuring) {
				area = NewGroup(true);
				area.area = true;
				area.fixedWidth = area.fixedHeight = true;
				area.width = screenRect.width;
				area.height = screenRect.height;
				area.areaRect = screenRect;
				layout.areas.Add(area);
			} else if (layout.areaCursor < layout.areas.Count) {
				area = layout.areas[layout.areaCursor++];
			} else {
				area = NewGroup(true);
				area.area = true;
				area.areaRect = screenRect;
				area.rect = new Rect(0f, 0f, screenRect.width, screenRect.height);
			}
			PushClip(area.areaRect);
			layoutStack.Add(area);
		}

		internal static void LayoutEndArea() {
			CheckOnGUI();
			for (int i = layoutStack.Count - 1; i > 0; i--) {
				if (!layoutStack[i].area) continue;
				layoutStack.RemoveRange(i, layoutStack.Count - i);
				PopClip();
				return;
			}
		}

		internal static GUIStyle DefaultLabel { get { return labelStyle; } }
	}

	public static class GUILayout {
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(true, width); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(false, height); }

		public static void BeginArea(Rect screenRect) { GUI.LayoutBeginArea(screenRect); }
		public static void EndArea() { GUI.LayoutEndArea(); }

		public static void BeginHorizontal(params GUILayoutOption[] options) { GUI.LayoutBeginGroup(false, options); }
		public static void EndHorizontal() { GUI.LayoutEndGroup(); }
		public static void BeginVertical(params GUILayoutOption[] options) { GUI.LayoutBeginGroup(true, options); }
		public static void EndVertical() { GUI.LayoutEndGroup(); }

		public static void Space(float pixels) { GUI.LayoutSpace(pixels); }
		public static void FlexibleSpace() { GUI.LayoutFlexibleSpace(); }

		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) {
			GUIContent content = new GUIContent(text);
			GUI.DoLabel(GUI.LayoutRect(content, style, options), content, style, true);
		}

		public static void Label(Texture image, params GUILayoutOption[] options) {
			GUIContent content = new GUIContent(image);
			GUI.DoLabel(GUI.LayoutRect(content, GUI.DefaultLabel, options), content, GUI.DefaultLabel, false);
		}

		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) {
			GUIContent content = new GUIContent(text);
			return GUI.DoButton(GUI.LayoutRect(content, style, options), content, style, true);
		}
	}
}
