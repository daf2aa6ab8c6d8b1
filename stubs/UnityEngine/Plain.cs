// Stand-in for the Unity engine: what the scripts only set or read (renderers, materials, textures, lights, text,
// particles, sound) as plain fields, and the orthographic Camera.
namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		bool ownMaterial;
		// The first use gives this renderer its own copy of the shared material, as in Unity.
		public Material material {
			get {
				if (!ownMaterial) { sharedMaterial = sharedMaterial.Copy(); ownMaterial = true; }
				return sharedMaterial;
			}
		}
	}

	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		internal Material Copy() => (Material)MemberwiseClone();
	}

	public class Texture : Object { }

	public class Texture2D : Texture {
		public int width, height;
		Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public Color GetPixel(int x, int y) => pixels[y * width + x];
		public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
		public void Apply() { }
	}

	public class Font : Object { }

	public class Mesh : Object {
		public Vector3[] vertices;
		public Vector2[] uv;
		public Color[] colors;
		public int[] triangles;
		public int boundsRecalculated;
		public void RecalculateBounds() => boundsRecalculated++;
	}

	public class Light : Behaviour {
		public Color color = Color.white;
		public float intensity = 1;
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class GUITexture : Behaviour {
		public Texture texture;
		public Rect pixelInset;
	}

	public class ParticleEmitter : Component {
		public bool emit = true;
		public float minEmission, maxEmission;
	}

	public class ParticleAnimator : Component { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public float volume = 1;
		public bool playOnAwake = true;
		// A sound has no length here: it is over once the frame in which it played has ended.
		public bool isPlaying => Host.playing.Contains(this);
		public void Play() { Host.playing.Add(this); Debug.Log("sound: " + name); }
		public void Stop() => Host.playing.Remove(this);
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5, farClipPlane = 1000, nearClipPlane = 0.3f;

		public static Camera main {
			get {
				foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					var c = go.GetComponent<Camera>();
					if (c && c.enabled) return c;
				}
				return null;
			}
		}

		float HalfWidth => orthographicSize * Screen.width / Screen.height;

		public Ray ScreenPointToRay(Vector3 p) {
			Vector3 local = new Vector3((p.x / Screen.width * 2 - 1) * HalfWidth, (p.y / Screen.height * 2 - 1) * orthographicSize, nearClipPlane);
			return new Ray(transform.TransformPoint(local), transform.TransformDirection(Vector3.forward));
		}

		// For the host: where a world point shows on the screen, in pixels from the bottom left.
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((local.x / HalfWidth + 1) / 2 * Screen.width, (local.y / orthographicSize + 1) / 2 * Screen.height, local.z);
		}
	}
}
