// Stand-in for UnityEngine's renderers, meshes, materials, shaders and textures: they hold their values;
// nothing is drawn.
using System;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		public Material[] sharedMaterials = new Material[0];
		public int sortingOrder;
		public string sortingLayerName = "Default";

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }
		/// <summary>
		/// Both materials and material hand back the shared array or material itself, unlike Unity,
		/// which gives this renderer its own copies on first use, so a change here reaches every
		/// renderer sharing them.
		/// </summary>
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }

		public Material sharedMaterial
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { if (sharedMaterials.Length > 0) sharedMaterials[0] = value; else sharedMaterials = new[] { value }; }
		}

		public Bounds bounds
		{
			get
			{
				MeshFilter f = GetComponent<MeshFilter>();
				Bounds b = f != null && f.sharedMesh != null ? f.sharedMesh.bounds : new Bounds();
				// Scales the mesh box but ignores rotation, unlike Unity, which grows the world
				// box to enclose the rotated mesh.
				return new Bounds(transform.TransformPoint(b.center), Vector3.Scale(b.size, transform.lossyScale));
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public Color32[] colors32 = new Color32[0];
		public int[] triangles = new int[0];
		public Bounds bounds;
		public HideFlags hideFlags;

		public void RecalculateBounds()
		{
			bounds = vertices.Length > 0 ? new Bounds(vertices[0], Vector3.zero) : new Bounds();
			foreach (Vector3 v in vertices) bounds.Encapsulate(v);
		}

		public void Clear()
		{
			vertices = normals = new Vector3[0];
			uv = new Vector2[0];
			colors = new Color[0];
			colors32 = new Color32[0];
			triangles = new int[0];
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Never null, unlike Unity, which returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public int renderQueue = -1;
		public Color color = Color.white;

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { name = source.name; shader = source.shader; mainTexture = source.mainTexture; renderQueue = source.renderQueue; color = source.color; }

		public void SetColor(string propertyName, Color c) { if (propertyName == "_Color") color = c; }
		public Color GetColor(string propertyName) { return propertyName == "_Color" ? color : Color.black; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		// Reads the size of a PNG or JPEG image.
		public bool LoadImage(byte[] data)
		{
			if (data.Length > 24 && data[0] == 0x89 && data[1] == 'P')
			{
				width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
				height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
				return true;
			}
			for (int i = 2; data.Length > 2 && data[0] == 0xFF && data[1] == 0xD8 && i + 8 < data.Length; i += 2 + (data[i + 2] << 8 | data[i + 3]))
			{
				if (data[i + 1] >= 0xC0 && data[i + 1] <= 0xC2)
				{
					height = data[i + 5] << 8 | data[i + 6];
					width = data[i + 7] << 8 | data[i + 8];
					return true;
				}
			}
			width = height = 8;
			return false;
		}

		public void Apply() { }
	}
}
