// Part of the plain stand-in for the Unity engine: the bridge to Java classes on Android, which only prints what it is asked.
using System;

namespace UnityEngine {
	public class AndroidJavaObject {
	}

	public class AndroidJavaClass : AndroidJavaObject {
		readonly string className;

		public AndroidJavaClass(string className) {
			this.className = className;
			Debug.Log("[android] class " + className);
		}

		public void CallStatic(string methodName, params object[] args) {
			Debug.Log("[android] " + className + "." + methodName + "(" + string.Join(", ", Array.ConvertAll(args, a => a ?? "null")) + ")");
		}

		public T GetStatic<T>(string fieldName) {
			Debug.Log("[android] " + className + "." + fieldName + " read");
			return default(T);
		}
	}
}
