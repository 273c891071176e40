// Part of the plain stand-in for the Unity engine: renderers, materials, textures, text meshes and audio, kept as data only.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		Material materialRef;
		[NonSerialized] bool ownsMaterial;

		// The renderer's own copy, made on first use from the shared material.
		public Material material {
			get {
				if (!ownsMaterial) {
					materialRef = materialRef != null ? new Material(materialRef) : new Material(Shader.Find("Diffuse"));
					ownsMaterial = true;
				}
				return materialRef;
			}
			set { materialRef = value; ownsMaterial = true; }
		}
	}

	public class MeshRenderer : Renderer {}

	public class Shader : Object {
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		Shader() {}

		/// <summary>
		/// An unknown name makes and caches a new shader under that name, unlike Unity, which
		/// returns null.
		/// </summary>
		public static Shader Find(string name) {
			Shader shader;
			if (!shaders.TryGetValue(name, out shader)) {
				shader = new Shader();
				shader.name = name;
				shaders[name] = shader;
			}
			return shader;
		}
	}

	public class Material : Object {
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureScale = Vector2.one;

		Material() {}

		public Material(Shader shader) {
			this.shader = shader;
		}

		public Material(Material source) {
			name = source.name;
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureScale = source.mainTextureScale;
		}
	}

	public class Texture : Object {
		protected Texture() {}

		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture {
		Texture2D() {}

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public float volume = 1f;

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

		// Nothing is heard; an audible one-shot prints a line instead.
		public void PlayOneShot(AudioClip clip, float volumeScale) {
			if (clip == null || !enabled || !gameObject.activeInHierarchy || volume * volumeScale <= 0f) return;
			Host.Print("[sound] " + clip.name);
		}
	}

	public static class Gizmos {
		/// <summary>
		/// Nothing is drawn here, unlike Unity, which draws a solid sphere gizmo in the Scene view.
		/// </summary>
		public static void DrawSphere(Vector3 center, float radius) {}
	}
}
