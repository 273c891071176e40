// Part of the plain stand-in for the Unity engine: the bridge to Java classes on Android, which only prints what it is asked.
using System.Collections.Generic;

namespace UnityEngine {
	public class AndroidJavaObject {
		protected readonly string className;

		protected AndroidJavaObject(string className) {
			this.className = className;
		}

		public void CallStatic(string methodName, params object[] args) {
			List<string> shown = new List<string>();
			if (args != null) foreach (object a in args) shown.Add(a == null ? "null" : a.ToString());
			Debug.Log("[android] " + className + "." + methodName + "(" + string.Join(", ", shown) + ")");
		}

		public T GetStatic<T>(string fieldName) {
			Debug.Log("[android] " + className + "." + fieldName + " read");
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
			Debug.Log("[android] class " + className);
		}
	}
}
