// Part of the plain stand-in for the Unity engine: cameras, their projection to screen pixels and back.
using System;

namespace UnityEngine {
	public class Camera : Behaviour {
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;

		/// <summary>
		/// Read-only in this stub and always the screen's width over its height; in Unity
		/// Camera.aspect can also be set.
		/// </summary>
		public float aspect { get { return Screen.width / (float)Screen.height; } }

		public static Camera main {
			get {
				foreach (GameObject go in Host.SceneObjects()) {
					if (!go.inScene || go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					foreach (Component c in go.components)
						if (c is Camera cam && cam.enabled && !cam.destroyed) return cam;
				}
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		// Half the view's width and height in world units at a distance along forward.
		Vector2 HalfView(float depth) {
			float halfHeight = orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(halfHeight * aspect, halfHeight);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float depth = local.z;
			if (!orthographic && Math.Abs(depth) < 1e-6f) depth = depth < 0f ? -1e-6f : 1e-6f;
			Vector2 half = HalfView(depth);
			float x = (local.x / half.x + 1f) * 0.5f * Screen.width;
			float y = (local.y / half.y + 1f) * 0.5f * Screen.height;
			return new Vector3(x, y, local.z);
		}

		public Ray ScreenPointToRay(Vector3 position) {
			float nx = position.x / Screen.width * 2f - 1f;
			float ny = position.y / Screen.height * 2f - 1f;
			Vector2 half = HalfView(nearClipPlane);
			Vector3 local = new Vector3(nx * half.x, ny * half.y, nearClipPlane);
			Quaternion rotation = transform.rotation;
			Vector3 origin = transform.position + rotation * local;
			Vector3 direction = orthographic ? rotation * Vector3.forward : rotation * local;
			return new Ray(origin, direction);
		}
	}
}
