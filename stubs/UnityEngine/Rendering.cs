// Stand-in for the Unity engine (not Unity's code): rendering is not rebuilt. Renderers, cameras,
// particles and the screen hold their state; GUI.DrawTexture records what was drawn.
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Material {
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material myMaterial;

		public Material material {
			get { return myMaterial ?? (myMaterial = new Material()); }
			set { myMaterial = value; }
		}
	}

	public sealed class MeshRenderer : Renderer {
	}

	public sealed class TrailRenderer : Renderer {
	}

	public sealed class Camera : Behaviour {
		public float orthographicSize = 5f;
		public Color backgroundColor;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main {
			get { return (Camera)Object.FindObjectOfType(typeof(Camera)); }
		}

		/// <summary>Screen pixels (y up) of a world point, by the camera's position and size.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 offset = position - transform.position;
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3(Screen.width / 2f + offset.x / (orthographicSize * aspect) * Screen.width / 2f,
				Screen.height / 2f + offset.y / orthographicSize * Screen.height / 2f, offset.z);
		}
	}

	public enum ScreenOrientation {
		Unknown,
		Portrait,
		PortraitUpsideDown,
		LandscapeLeft,
		LandscapeRight
	}

	/// <summary>The screen; every value is host-settable.</summary>
	public static class Screen {
		public static int width = 1024;
		public static int height = 768;
		public static float dpi = 132f;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait = true;
		public static bool autorotateToPortraitUpsideDown = true;

		internal static void Reset() {
			width = 1024;
			height = 768;
			dpi = 132f;
			orientation = ScreenOrientation.LandscapeLeft;
			autorotateToPortrait = autorotateToPortraitUpsideDown = true;
		}
	}

	public class Texture : Object {
	}

	public sealed class Texture2D : Texture {
		public Texture2D(int width, int height) {
		}
	}

	public static class GUI {
		/// <summary>What was drawn, for the host to read.</summary>
		public static readonly List<KeyValuePair<Rect, Texture>> Drawn = new List<KeyValuePair<Rect, Texture>>();

		public static void DrawTexture(Rect position, Texture image) {
			Drawn.Add(new KeyValuePair<Rect, Texture>(position, image));
		}
	}

	public static class Gizmos {
		public static void DrawIcon(Vector3 center, string name) {
		}
	}

	public sealed class ParticleEmitter : Behaviour {
		public bool emit = true;
		/// <summary>Particles emitted by Emit().</summary>
		public int particleCount;

		public void Emit() {
			particleCount++;
		}
	}

	public sealed class ParticleAnimator : Component {
		public Color[] colorAnimation = new Color[5];
	}

	public sealed class ParticleSystem : Component {
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}
}
