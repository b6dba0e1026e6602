// Stand-in for UnityEngine (Unity 4): Camera, Renderer, MeshRenderer, Material, Texture, TextMesh, ParticleSystem.
// Not Unity's code; written from the game's calls. Nothing is drawn: they keep what they would show.
using System.Collections.Generic;

namespace UnityEngine
{
	// An orthographic camera: the screen's height spans 2 * orthographicSize world units, its width as the aspect says.
	public class Camera : Behaviour
	{
		internal static readonly List<Camera> all = new List<Camera>();

		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public Camera() { all.Add(this); }

		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera c in all)
				{
					if (c.destroyed || !c.enabled || c.go == null || !c.go.live || c.go.destroyed || !c.go.activeInHierarchy) continue;
					if (c.go.tag == "MainCamera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}

		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float aspect { get { Rect r = pixelRect; return r.height > 0f ? r.width / r.height : 1f; } }

		// The camera-space x and y of a screen point.
		Vector2 Local(Vector3 p)
		{
			Rect r = pixelRect;
			float nx = r.width > 0f ? (p.x - r.x) / r.width * 2f - 1f : 0f;
			float ny = r.height > 0f ? (p.y - r.y) / r.height * 2f - 1f : 0f;
			return new Vector2(nx * orthographicSize * aspect, ny * orthographicSize);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector2 l = Local(position);
			Transform t = transform;
			return t.position + t.rotation * new Vector3(l.x, l.y, position.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector2 l = Local(position);
			Transform t = transform;
			return new Ray(t.position + t.rotation * new Vector3(l.x, l.y, nearClipPlane), t.rotation * Vector3.forward);
		}
	}

	public class Renderer : Component
	{
		bool enabledField = true;
		Material mat;
		bool ownMaterial;

		public bool enabled { get { return enabledField; } set { enabledField = value; } }

		// As Unity: `material` is this renderer's own copy of the shared material, made when first asked for.
		public Material material
		{
			get
			{
				if (!ownMaterial) { mat = mat == null ? new Material() : new Material(mat); ownMaterial = true; }
				return mat;
			}
			set { mat = value; ownMaterial = true; }
		}

		internal override void OnCopied() { ownMaterial = false; }
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		public Color color = Color.white;

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component, IHostShown
	{
		public string text = "";
		public Color color = Color.white;

		public string HostShown() { return string.IsNullOrEmpty(text) || color.a <= 0f ? null : text; }
	}

	// Keeps whether it plays; Play and Stop reach the particle systems of the children too, as Unity's do.
	public class ParticleSystem : Component
	{
		bool playing;

		public Color startColor = Color.white;
		public bool loop = true;

		public bool isPlaying { get { return playing; } }
		public bool isStopped { get { return !playing; } }

		public void Play() { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.playing = true; }
		public void Stop() { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.playing = false; }
	}
}
