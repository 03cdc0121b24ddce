// Stand-in for Unity's rendering, audio, particle and physics classes: inert holders of their values
// (Renderer family, Material, Shader, Texture/Texture2D/RenderTexture, Mesh, Sprite, Camera, Font, Animator,
// AudioSource/AudioClip, ParticleSystem, colliders, Rigidbody2D, Physics2D).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, Default = 7 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum SpriteMeshType { FullRect, Tight }

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader here, so the result is never null; Unity returns null for a
		/// shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		Dictionary<string, object> props = new Dictionary<string, object>();

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; color = source.color; props = new Dictionary<string, object>(source.props); }

		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;

		/// <summary>
		/// Only _MainTex, _Color and names already stored by the setters count here, whereas Unity
		/// asks the material's shader for its properties.
		/// </summary>
		public bool HasProperty(string propertyName) { return propertyName == "_MainTex" || propertyName == "_Color" || props.ContainsKey(propertyName); }
		/// <summary>
		/// Kept apart from the color property, so SetColor("_Color", c) leaves color unchanged
		/// here; in Unity both reach the same value.
		/// </summary>
		public void SetColor(string propertyName, Color color) { props[propertyName] = color; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { props[propertyName + "_Offset"] = offset; }
	}

	public sealed class MaterialPropertyBlock
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public void AddColor(string name, Color value) { colors[name] = value; }
		public void Clear() { colors.Clear(); }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height) { }

		// takes the size from a PNG header; other data is refused
		public bool LoadImage(byte[] data)
		{
			// JPG data, which Unity decodes as well, returns false here, and no pixels are read
			// even for a PNG.
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
				return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}

		/// <summary>
		/// Both do nothing, so no pixel data is kept, unlike Unity.
		/// </summary>
		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
	}

	public sealed class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { this.width = width; this.height = height; }
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect { get { return rect; } }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100, uint extrude = 0, SpriteMeshType meshType = SpriteMeshType.Tight)
		{
			return new Sprite { texture = texture, rect = rect };
		}
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public int[] triangles { get; set; } = new int[0];

		public Bounds bounds
		{
			get {
				if (vertices.Length == 0)
					return new Bounds();
				Vector3 min = vertices[0], max = vertices[0];
				foreach (Vector3 v in vertices) {
					min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
					max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z));
				}
				return new Bounds((min + max) / 2, max - min);
			}
		}

		public void Clear()
		{
			vertices = new Vector3[0];
			uv = new Vector2[0];
			colors = new Color[0];
			triangles = new int[0];
		}
	}

	public sealed class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
		/// <summary>
		/// Same object as mesh here; in Unity, reading mesh gives the filter its own copy of a
		/// shared mesh.
		/// </summary>
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public sealed class Font : Object
	{
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public string sortingLayerName { get; set; } = "Default";
		public int sortingLayerID { get; set; }
		public int sortingOrder { get; set; }
		public Material material { get; set; }
		/// <summary>
		/// Same object as material here; in Unity, reading material gives the renderer its own copy
		/// of the shared one.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public bool castShadows { get; set; }
		public bool receiveShadows { get; set; }

		/// <summary>
		/// Leaves dest untouched and drops the given block, whereas Unity copies the renderer's
		/// properties into dest and applies the block it is given.
		/// </summary>
		public void GetPropertyBlock(MaterialPropertyBlock dest) { }
		public void SetPropertyBlock(MaterialPropertyBlock properties) { }
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public sealed class MeshRenderer : Renderer
	{
	}

	public sealed class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5;
		public float startWidth { get; set; } = 1;
	}

	public sealed class LineRenderer : Renderer
	{
		List<Vector3> positions = new List<Vector3>();

		public bool useWorldSpace { get; set; } = true;

		public void SetWidth(float start, float end) { }

		public void SetVertexCount(int count)
		{
			while (positions.Count < count)
				positions.Add(Vector3.zero);
			positions.RemoveRange(count, positions.Count - count);
		}

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public sealed class ParticleSystemRenderer : Renderer
	{
	}

	// emits nothing: no particles, never playing
	public sealed class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;
		public float duration { get; set; } = 5;
		public bool loop { get; set; } = true;
		public int particleCount { get { return 0; } }
		public bool isPlaying { get { return false; } }

		public void Play() { }
		public void Stop() { }
		public void Clear() { }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5;
		public float aspect { get; set; } = (float)Screen.width / Screen.height;
		public int cullingMask { get; set; } = -1;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture { get; set; }

		// the first enabled camera tagged MainCamera
		public static Camera main
		{
			get {
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
					if (c.enabled && c.gameObject.tag == "MainCamera")
						return c;
				return null;
			}
		}

		// orthographic projection onto the screen (pixels, origin bottom left)
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = transform.InverseTransformPoint(p);
			float h = orthographicSize, w = h * aspect;
			return new Vector3((v.x / w + 1) / 2 * Screen.width, (v.y / h + 1) / 2 * Screen.height, v.z);
		}
	}

	public sealed class Animator : Behaviour
	{
	}

	public sealed class AudioClip : Object
	{
	}

	// plays nothing
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get { return false; } }

		public void Play() { }
		public void Stop() { }
		public void Pause() { }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }
	}

	public class Collider2D : Behaviour
	{
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		public Vector2 center { get; set; }
	}

	public sealed class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		public Vector2 center { get; set; }
	}

	public sealed class Rigidbody2D : Component
	{
	}

	// no physics world: queries find nothing
	public static class Physics2D
	{
		public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);

		public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask = -1) { return new Collider2D[0]; }
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1) { return new Collider2D[0]; }
	}
}
