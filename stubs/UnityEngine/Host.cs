// Part of the plain stand-in for the Unity engine: the player loop, scenes, life cycle, coroutines,
// cloning and the host's settings. The host program (player/) registers scenes and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		/// <summary>
		/// A frame here always stands for exactly one thirtieth of a second. Host.time is counted
		/// as frameCount * FrameTime and Frame never waits on a clock. In Unity, frame length
		/// follows real elapsed time.
		/// </summary>
		public const float FrameTime = 1f / 30f;
		public static TextWriter output = Console.Out;
		public static bool quit;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		static readonly List<KeyValuePair<int, bool>> pendingLoads = new List<KeyValuePair<int, bool>>();
		static int loading;
		internal static int frameCount;
		internal static double time;

		public static void Print(string line) { output.WriteLine(line); output.Flush(); }

		// Forgets every object, scene and setting: a fresh player.
		public static void Reset() {
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); coroutines.Clear(); toDestroy.Clear(); scenes.Clear(); pendingLoads.Clear();
			loading = 0; frameCount = 0; time = 0; quit = false;
			Application.loadedLevel = -1; Application.loadedLevelName = "";
			PlayerPrefs.Reload();
			Input.Reset();
		}

		public static void RegisterScene(int index, string name, Action build) { scenes[index] = new KeyValuePair<string, Action>(name, build); }

		// Marks a built hierarchy as an asset: kept out of the scene, never awoken.
		public static GameObject MakePrefab(GameObject root) {
			foreach (Transform t in Hierarchy(root.transform)) { t.gameObject.inScene = false; objects.Remove(t.gameObject); }
			return root;
		}

		public static void LoadScene(int index) {
			KeyValuePair<string, Action> scene = scenes[index];
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad && !go.destroyed) DestroyNow(go);
			Application.loadedLevel = index;
			Application.loadedLevelName = scene.Key;
			Build(scene.Value);
		}

		internal static void RequestLoad(int index, bool additive) { pendingLoads.Add(new KeyValuePair<int, bool>(index, additive)); }
		internal static int SceneIndex(string name) { return scenes.First(s => s.Value.Key == name).Key; }

		static void Build(Action build) {
			int first = objects.Count;
			loading++;
			try { build(); } finally { loading--; }
			foreach (GameObject go in objects.GetRange(first, objects.Count - first))
				if (go.transform.parent == null) Activate(go);
		}

		// One frame of the player loop.
		public static void Frame() {
			foreach (KeyValuePair<int, bool> load in pendingLoads.ToArray()) {
				pendingLoads.Remove(load);
				if (load.Value) Build(scenes[load.Key].Value);
				else LoadScene(load.Key);
			}
			Input.BeginFrame();
			RunStarts();
			// Physics steps exactly once per frame here, before Update. In Unity the
			// fixed-timestep physics loop can run zero, one or several times in a single frame,
			// depending on how much time has passed.
			Physics.Step();
			foreach (Behaviour b in LiveBehaviours()) if (b.started && b.live) Call(b, "Update", null, false);
			RunCoroutines();
			foreach (Behaviour b in LiveBehaviours()) if (b.started && b.live) Call(b, "LateUpdate", null, false);
			GUI.RunFrame(LiveBehaviours().OfType<MonoBehaviour>().Where(m => FindMethod(m.GetType(), "OnGUI", 0) != null).ToList());
			Input.EndFrame();
			DestroyDue();
			frameCount++;
			time = frameCount * (double)FrameTime;
		}

		public static void Run(float seconds) {
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames && !quit; i++) Frame();
		}

		public static void SendToAll(string method, object arg) {
			foreach (Behaviour b in LiveBehaviours()) if (b.live) Call(b, method, arg, true);
		}

		internal static IEnumerable<GameObject> SceneObjects() {
			foreach (GameObject go in objects.ToArray()) if (!go.destroyed) yield return go;
		}

		static List<Behaviour> LiveBehaviours() {
			List<Behaviour> live = new List<Behaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components) if (c is Behaviour b && b.live && !b.destroyed) live.Add(b);
			return live;
		}

		static void RunStarts() {
			bool any = true;
			while (any) {
				any = false;
				foreach (Behaviour b in LiveBehaviours()) {
					if (b.started || !b.live) continue;
					b.started = true;
					any = true;
					MethodInfo start = FindMethod(b.GetType(), "Start", 0);
					if (start == null) continue;
					object result = Invoke(b, start, null);
					if (result is IEnumerator routine && b is MonoBehaviour m) StartCoroutine(m, routine);
				}
			}
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		// Life cycle ------------------------------------------------------------------------

		static IEnumerable<Transform> Hierarchy(Transform t) {
			yield return t;
			foreach (Transform child in t.children.ToArray())
				foreach (Transform d in Hierarchy(child)) yield return d;
		}

		static void Activate(GameObject root) {
			if (loading > 0 || !root.inScene || !root.activeInHierarchy) return;
			foreach (Transform t in Hierarchy(root.transform)) {
				if (!t.gameObject.activeInHierarchy) continue;
				foreach (Component c in t.gameObject.components.ToArray()) Wake(c);
			}
		}

		static void Wake(Component c) {
			if (!(c is Behaviour b) || b.destroyed) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake", null, false); }
			if (b.enabled && !b.live && !b.destroyed && b.gameObject.activeInHierarchy) { b.live = true; Call(b, "OnEnable", null, false); }
		}

		static void Deactivate(GameObject root) {
			foreach (Transform t in Hierarchy(root.transform)) {
				foreach (Component c in t.gameObject.components.ToArray()) {
					if (c is Behaviour b && b.live) { b.live = false; Call(b, "OnDisable", null, false); }
					if (c is MonoBehaviour m) StopCoroutines(m);
				}
			}
		}

		internal static void ActiveChanged(GameObject go, bool wasActive) {
			if (loading > 0 || !go.inScene || go.destroyed) return;
			bool now = go.activeInHierarchy;
			if (!wasActive && now) Activate(go);
			else if (wasActive && !now) Deactivate(go);
		}

		internal static void EnabledChanged(Behaviour b) {
			if (loading > 0 || !b.gameObject.inScene || !b.awoken || !b.gameObject.activeInHierarchy) return;
			if (b.enabled && !b.live) { b.live = true; Call(b, "OnEnable", null, false); }
			else if (!b.enabled && b.live) { b.live = false; Call(b, "OnDisable", null, false); }
		}

		internal static void ComponentAdded(Component c) {
			if (loading > 0 || !c.gameObject.inScene || !c.gameObject.activeInHierarchy) return;
			Wake(c);
		}

		internal static void ScheduleDestroy(Object obj) { toDestroy.Add(obj); }

		static void DestroyDue() {
			Object[] dueNow = toDestroy.ToArray();
			toDestroy.Clear();
			foreach (Object due in dueNow) {
				if (due is GameObject go) DestroyNow(go);
				else if (due is Component c && !c.destroyed) DestroyComponent(c);
			}
		}

		static void DestroyNow(GameObject root) {
			if (root.destroyed) return;
			List<Transform> all = Hierarchy(root.transform).ToList();
			foreach (Transform t in all)
				foreach (Component c in t.gameObject.components.ToArray())
					if (c is Behaviour b && b.live) { b.live = false; Call(b, "OnDisable", null, false); }
			foreach (Transform t in all)
				foreach (Component c in t.gameObject.components.ToArray()) {
					if (c is Behaviour b && b.awoken) Call(b, "OnDestroy", null, false);
					if (c is MonoBehaviour m) StopCoroutines(m);
				}
			if (root.transform.parent != null) root.transform.parent.children.Remove(root.transform);
			foreach (Transform t in all) {
				foreach (Component c in t.gameObject.components) c.destroyed = true;
				t.gameObject.destroyed = true;
				objects.Remove(t.gameObject);
			}
		}

		static void DestroyComponent(Component c) {
			if (c is Behaviour b) {
				if (b.live) { b.live = false; Call(b, "OnDisable", null, false); }
				if (b.awoken) Call(b, "OnDestroy", null, false);
			}
			if (c is MonoBehaviour m) StopCoroutines(m);
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		// Calls ---------------------------------------------------------------------------

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name, int parameters) {
			string key = type.FullName + ":" + name + ":" + parameters;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
			methods[key] = found;
			return found;
		}

		// Calls a script's method by name, with the argument when it takes one; true when there was one.
		internal static bool Call(Component c, string name, object arg, bool withArg) {
			MethodInfo m = withArg ? FindMethod(c.GetType(), name, 1) : null;
			if (m != null) { Invoke(c, m, new[] { arg }); return true; }
			m = FindMethod(c.GetType(), name, 0);
			if (m == null) return false;
			object result = Invoke(c, m, null);
			if (result is IEnumerator routine && c is MonoBehaviour mb && name != "Start") StartCoroutine(mb, routine);
			return true;
		}

		static object Invoke(Component c, MethodInfo m, object[] args) {
			try {
				return m.Invoke(c, args);
			} catch (TargetInvocationException e) {
				Report(e.InnerException);
				return null;
			}
		}

		internal static void Report(Exception e) {
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// Coroutines ----------------------------------------------------------------------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				co.done = true;
				return co;
			}
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner) {
			foreach (Coroutine co in coroutines.ToArray()) if (co.owner == (object)owner) { co.done = true; coroutines.Remove(co); }
		}

		static void Step(Coroutine co) {
			bool more;
			try {
				more = co.routine.MoveNext();
			} catch (Exception e) {
				Report(e);
				more = false;
			}
			if (!more || co.done) { co.done = true; coroutines.Remove(co); return; }
			object wait = co.routine.Current;
			if (wait is IEnumerator inner) wait = StartCoroutine(co.owner, inner);
			co.waitFor = wait;
			co.resumeFrame = frameCount + 1;
			if (wait is WaitForSeconds w) co.resumeTime = time + w.seconds;
		}

		static void RunCoroutines() {
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done || frameCount < co.resumeFrame) continue;
				if (co.waitFor is WaitForSeconds && time + 1e-6 < co.resumeTime) continue;
				if (co.waitFor is WWW www) www.Wait();
				if (co.waitFor is Coroutine other && !other.done) continue;
				Step(co);
			}
		}

		// Cloning ---------------------------------------------------------------------------

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) {
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, o => o);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			loading++;
			GameObject clone;
			try {
				clone = CloneTree(source, null, map);
			} finally { loading--; }
			clone.name = source.name + "(Clone)";
			if (position.HasValue) clone.transform.position = position.Value;
			if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			Func<Object, Object> remap = o => o != null && map.TryGetValue(o, out Object to) ? to : o;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, remap);
			Activate(clone);
			return original is Component ? map[original] : clone;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			if (!source.activeSelf) go.SetActive(false);
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = parent == null ? source.transform.position : source.transform.localPosition;
			go.transform.localRotation = parent == null ? source.transform.rotation : source.transform.localRotation;
			go.transform.localScale = parent == null ? source.transform.lossyScale : source.transform.localScale;
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

		static IEnumerable<FieldInfo> SerializedFields(Type type) {
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(Object) && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
					if (IsEngineType(t) || f.IsPublic || f.IsDefined(typeof(SerializeField))) yield return f;
				}
			}
		}

		static bool Serializable(Type t) {
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsValueType) return IsEngineType(t) || t.IsSerializable;
			return t.IsSerializable && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType;
		}

		static void CopyFields(object from, object to, Func<Object, Object> remap) {
			foreach (FieldInfo f in SerializedFields(from.GetType()))
				if (IsEngineType(f.DeclaringType) || Serializable(f.FieldType)) f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, remap));
		}

		static object CopyValue(object value, Type type, Func<Object, Object> remap) {
			if (value == null || type.IsPrimitive || type.IsEnum || value is string) return value;
			if (value is Object o) return remap(o);
			if (value is Array array) {
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), array.GetType().GetElementType(), remap), i);
				return copy;
			}
			if (value is IList list && type.IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, type.GetGenericArguments()[0], remap));
				return copy;
			}
			if (type.IsValueType || !Serializable(value.GetType())) return value;
			object clone = Activator.CreateInstance(value.GetType(), true);
			foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(clone, CopyValue(f.GetValue(value), f.FieldType, remap));
			return clone;
		}

		// A scene object's serialized fields start non-null: "", empty arrays and lists, fresh serializable classes.
		internal static void FillSerializedDefaults(Component c) {
			if (IsEngineType(c.GetType())) return;
			foreach (FieldInfo f in SerializedFields(c.GetType())) {
				Type t = f.FieldType;
				if (f.GetValue(c) != null || !Serializable(t) || typeof(Object).IsAssignableFrom(t)) continue;
				if (t == typeof(string)) f.SetValue(c, "");
				else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (!t.IsValueType) f.SetValue(c, Activator.CreateInstance(t, true));
			}
		}
	}

	public static class Time {
		/// <summary>
		/// This always gives the constant 1/30. Unity's Time.deltaTime is the measured length of
		/// the previous frame, so it varies from frame to frame.
		/// </summary>
		public static float deltaTime { get { return Host.FrameTime; } }
	}

	public static class Screen {
		/// <summary>
		/// The screen size comes from the GAME_SCREEN_WIDTH and GAME_SCREEN_HEIGHT environment
		/// variables and falls back to 480 by 800. It is read once, when the type is first used,
		/// and is kept in writable static fields. Unity reports the real window size through
		/// read-only properties.
		/// </summary>
		public static int width = Settings.Int("GAME_SCREEN_WIDTH", 480);
		public static int height = Settings.Int("GAME_SCREEN_HEIGHT", 800);
	}

	internal static class Settings {
		internal static int Int(string name, int fallback) {
			return int.TryParse(Environment.GetEnvironmentVariable(name), out int v) ? v : fallback;
		}
		internal static string Text(string name, string fallback) {
			string v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? fallback : v;
		}
	}
}
