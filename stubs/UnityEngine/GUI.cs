// Part of the plain stand-in for the Unity engine: the immediate-mode GUI, its layout, and a record of what it drew.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum EventType { MouseDown, MouseUp, Repaint, Layout, Used }

	public class Event {
		/// <summary>
		/// Internal in this stub; in Unity mousePosition is a public property.
		/// </summary>
		internal Vector2 mousePosition;

		internal Event(EventType type, Vector2 point) {
			this.type = type;
			mousePosition = point;
		}

		public static Event current { get { return GUI.currentEvent; } }
		/// <summary>
		/// Only this stub can set it; in Unity scripts can set Event.type as well.
		/// </summary>
		public EventType type { get; private set; }

		/// <summary>
		/// Internal in this stub; Unity's Event.Use is public.
		/// </summary>
		internal void Use() { type = EventType.Used; }
	}

	public class GUIContent {
		public string text = "";
		public Texture image;

		public GUIContent(string text) { this.text = text ?? ""; }
		public GUIContent(Texture image) { this.image = image; }
	}

	[Serializable]
	public class GUIStyleState {
		public Texture2D background;
	}

	[Serializable]
	public class GUIStyle {
		public string name = "";
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();

		// Text is fontSize/2 wide a character and 1.2 * fontSize high a line; font size 0 is the default 13.
		public Vector2 CalcSize(GUIContent content) {
			float size = fontSize > 0 ? fontSize : 13;
			string text = content.text ?? "";
			Texture image = content.image;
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

	public sealed class GUILayoutOption {
		internal readonly bool width;
		internal readonly float value;
		internal GUILayoutOption(bool width, float value) { this.width = width; this.value = value; }
	}

	public static class GUIUtility {
		public static int hotControl { get; set; }

		// Rotates the GUI drawn after it by angle degrees (clockwise on screen) about a point of the current group.
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) {
			double radians = angle * Math.PI / 180.0;
			float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
			// Unity applies this to the public GUI.matrix, which this stub does not have.
			GUI.Transform(cos, -sin, sin, cos, pivotPoint);
		}

		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) {
			GUI.Transform(scale.x, 0f, 0f, scale.y, pivotPoint);
		}
	}

	public static class GUILayoutUtility {
		public static Rect GetLastRect() { return GUI.lastLayoutRect; }
	}

	public static class GUI {
		// One thing the last Repaint drew, back to front: rect is its visible part in screen GUI pixels
		// (origin top left) after groups, areas, rotations and scales; text is the content's text, else
		// its texture's name, else the name of the style the script passed.
		public class Drawn {
			public string kind;          // "Button", "Label", "Texture", "Box"
			public Rect rect;
			public string text;
			public Color color;
		}

		public static readonly List<Drawn> drawn = new List<Drawn>();

		public static Color color { get; set; } = Color.white;
		public static int depth { get; set; }

		internal static Event currentEvent;

		// What RotateAroundPivot and ScaleAroundPivot did to the current script's GUI so far:
		// a screen point p shows at (a p.x + b p.y + x, c p.x + d p.y + y).
		struct Matrix {
			public float a, b, c, d, x, y;
			public static readonly Matrix identity = new Matrix { a = 1f, d = 1f };
			public bool isIdentity { get { return a == 1f && b == 0f && c == 0f && d == 1f && x == 0f && y == 0f; } }
			public Vector2 Apply(Vector2 p) { return new Vector2(a * p.x + b * p.y + x, c * p.x + d * p.y + y); }
		}

		static Matrix matrix = Matrix.identity;

		// A group or area: its origin and the clip (both before the matrix, from the screen's top left).
		struct Frame {
			public Vector2 origin;
			public Rect clip;
		}

		static readonly Rect everywhere = new Rect(-1e9f, -1e9f, 2e9f, 2e9f);
		static readonly List<Frame> frames = new List<Frame>();
		static readonly GUIStyle defaultStyle = new GUIStyle();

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
			// In Unity a Layout event comes before every event, Repaint included; here Repaint
			// follows the mouse event with no fresh Layout unless a control used it.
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
			GUIUtility.hotControl = 0;
			color = Color.white;
			matrix = Matrix.identity;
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
			List<MonoBehaviour> order = scripts.OrderBy(DepthOf).ToList();
			if (type == EventType.Repaint) order.Reverse();
			Event e = new Event(type, point);
			try {
				foreach (MonoBehaviour s in order) {
					if (s.destroyed || !s.live) continue;
					CallOnGUI(s, e);
					if (e.type == EventType.Used) return true;
				}
			} finally {
				currentEvent = null;
				frames.Clear();
				layoutStack.Clear();
			}
			return false;
		}

		static int DepthOf(MonoBehaviour s) { return depths.TryGetValue(s, out int d) ? d : 0; }

		static void CallOnGUI(MonoBehaviour s, Event e) {
			currentEvent = e;
			color = Color.white;
			matrix = Matrix.identity;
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

		// Applies the linear map (m00 m01; m10 m11) about a point of the current group after what the matrix does.
		internal static void Transform(float m00, float m01, float m10, float m11, Vector2 pivot) {
			Vector2 o = Top.origin;
			float px = pivot.x + o.x, py = pivot.y + o.y;
			Matrix m = matrix;
			matrix = new Matrix {
				a = m00 * m.a + m01 * m.c, b = m00 * m.b + m01 * m.d,
				c = m10 * m.a + m11 * m.c, d = m10 * m.b + m11 * m.d,
				x = m00 * (m.x - px) + m01 * (m.y - py) + px,
				y = m10 * (m.x - px) + m11 * (m.y - py) + py
			};
		}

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
					Vector2 p = matrix.Apply(corner);
					xMin = Math.Min(xMin, p.x); yMin = Math.Min(yMin, p.y);
					xMax = Math.Max(xMax, p.x); yMax = Math.Max(yMax, p.y);
				}
				visible = new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
			}
			return Intersect(new Rect(0f, 0f, Screen.width, Screen.height), visible, out result) && !Lost(visible, result);
		}

		// Whether clipping took all of a rect's width or height.
		static bool Lost(Rect whole, Rect part) { return (whole.width > 0f && part.width <= 0f) || (whole.height > 0f && part.height <= 0f); }

		// Whether the event's point falls inside a rect of the current group (and inside the groups' clip).
		static bool Hit(Rect r) {
			Vector2 point = currentEvent.mousePosition;
			if (!matrix.isIdentity) {
				Matrix m = matrix;
				float det = m.a * m.d - m.b * m.c;
				if (Math.Abs(det) < 1e-12) return false;
				float px = point.x - m.x, py = point.y - m.y;
				point = new Vector2((m.d * px - m.b * py) / det, (m.a * py - m.c * px) / det);
			}
			Frame top = Top;
			if (!Inside(top.clip, point)) return false;
			return Inside(r, new Vector2(point.x - top.origin.x, point.y - top.origin.y));
		}

		static bool Inside(Rect r, Vector2 p) { return p.x >= r.x && p.x < r.x + r.width && p.y >= r.y && p.y < r.y + r.height; }

		static void CheckOnGUI() {
			if (currentEvent == null) throw new ArgumentException("You can only call GUI functions from inside OnGUI.");
		}

		// styleName: the name of the style the script passed, "" when it passed none.
		static void Record(string kind, Rect r, GUIContent content, string styleName) {
			if (currentEvent.type != EventType.Repaint) return;
			if (!ScreenRect(r, out Rect visible)) return;
			string image = content.image != null ? content.image.name : null;
			string text = content.text ?? "";
			if (text.Length == 0) text = !string.IsNullOrEmpty(image) ? image : styleName ?? "";
			drawn.Add(new Drawn { kind = kind, rect = visible, text = text, color = color });
		}

		// Controls ---------------------------------------------------------------------------

		internal static bool DoButton(Rect position, GUIContent content, GUIStyle style) {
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
					Record("Button", position, content, style?.name);
					break;
			}
			return false;
		}

		internal static void DoLabel(Rect position, GUIContent content, string styleName) {
			CheckOnGUI();
			Record("Label", position, content, styleName);
		}

		public static bool Button(Rect position, string text, GUIStyle style) {
			return DoButton(position, new GUIContent(text), style);
		}

		public static void Label(Rect position, string text, GUIStyle style) {
			DoLabel(position, new GUIContent(text), style?.name);
		}

		public static void Label(Rect position, Texture image) {
			DoLabel(position, new GUIContent(image), "");
		}

		public static void DrawTexture(Rect position, Texture image) {
			CheckOnGUI();
			if (image == null) return;
			Record("Texture", position, new GUIContent(image), "");
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) {
			// texCoords is ignored, so the whole texture's record is made; Unity draws only that
			// part of the texture.
			DrawTexture(position, image);
		}

		public static void BeginGroup(Rect position) {
			CheckOnGUI();
			PushClip(position);
		}

		// The scripts pass only string.Empty, which draws nothing.
		public static void BeginGroup(Rect position, string text) {
			BeginGroup(position);
		}

		public static void BeginGroup(Rect position, GUIStyle style) {
			CheckOnGUI();
			Record("Box", position, new GUIContent(""), style?.name);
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
				CheckOnGUI();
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
			if (g.cursor < g.children.Count) {
				Node c = g.children[g.cursor];
				if (c.kind == n.kind && c.vertical == n.vertical && !c.area) { found = c; g.cursor++; }
			}
			if (found == null) {
				found = n;
				float room = g.vertical ? g.rect.width : g.rect.height;
				float cross = (g.vertical ? n.stretchWidth : n.stretchHeight) > 0f ? Math.Max(room, g.vertical ? n.width : n.height) : (g.vertical ? n.width : n.height);
				n.rect = g.vertical ? new Rect(g.rect.x, g.rect.y + g.next, cross, n.height) : new Rect(g.rect.x + g.next, g.rect.y, n.width, cross);
			}
			g.next = g.vertical ? found.rect.y + found.rect.height - g.rect.y : found.rect.x + found.rect.width - g.rect.x;
			lastLayoutRect = found.rect;
			return found;
		}

		internal static Rect LayoutRect(GUIContent content, GUIStyle style, GUILayoutOption[] options) {
			Vector2 size = (style ?? defaultStyle).CalcSize(content);
			Node n = new Node { kind = NodeKind.Element, width = size.x, height = size.y, stretchWidth = 1f };
			ApplyOptions(n, options);
			return Take(n).rect;
		}

		static void ApplyOptions(Node n, GUILayoutOption[] options) {
			foreach (GUILayoutOption o in options) {
				if (o.width) { n.width = o.value; n.fixedWidth = true; n.stretchWidth = 0f; }
				else { n.height = o.value; n.fixedHeight = true; n.stretchHeight = 0f; }
			}
		}

		internal static void LayoutSpace(float pixels) {
			bool vertical = Current.vertical;
			Take(new Node { kind = NodeKind.Space, width = vertical ? 0f : pixels, height = vertical ? pixels : 0f });
		}

		internal static void LayoutFlexibleSpace() {
			bool vertical = Current.vertical;
			Take(new Node { kind = NodeKind.Flexible, stretchWidth = vertical ? 0f : 10000f, stretchHeight = vertical ? 10000f : 0f });
		}

		internal static void LayoutBeginGroup(bool vertical) {
			Node n = NewGroup(vertical);
			n.stretchWidth = 1f;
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
	}

	public static class GUILayout {
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(true, width); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(false, height); }

		public static void BeginArea(Rect screenRect) { GUI.LayoutBeginArea(screenRect); }
		public static void EndArea() { GUI.LayoutEndArea(); }

		public static void BeginHorizontal() { GUI.LayoutBeginGroup(false); }
		public static void EndHorizontal() { GUI.LayoutEndGroup(); }
		public static void BeginVertical() { GUI.LayoutBeginGroup(true); }
		public static void EndVertical() { GUI.LayoutEndGroup(); }

		public static void Space(float pixels) { GUI.LayoutSpace(pixels); }
		public static void FlexibleSpace() { GUI.LayoutFlexibleSpace(); }

		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) {
			GUIContent content = new GUIContent(text);
			GUI.DoLabel(GUI.LayoutRect(content, style, options), content, style?.name);
		}

		public static void Label(Texture image, params GUILayoutOption[] options) {
			GUIContent content = new GUIContent(image);
			GUI.DoLabel(GUI.LayoutRect(content, null, options), content, "");
		}

		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) {
			GUIContent content = new GUIContent(text);
			return GUI.DoButton(GUI.LayoutRect(content, style, options), content, style);
		}
	}
}
