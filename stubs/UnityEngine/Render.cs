// Stand-in for Unity's rendering: renderers, materials, textures (pixels, PNG through BigGustave), meshes, text and sprites keep their state; nothing draws.
using System;
using System.Collections.Generic;
using BigGustave;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material shown;

		public Material material
		{
			get { return shown ?? (shown = new Material()); }
			set { shown = value; }
		}

		// World box of the object's mesh (its MeshFilter's).
		public Bounds bounds
		{
			get
			{
				MeshFilter filter = (MeshFilter)GetComponent(typeof(MeshFilter));
				if (filter == null || filter.mesh == null || filter.mesh.vertices.Length == 0)
					return new Bounds(transform.position, Vector3.zero);
				Bounds b = new Bounds(transform.TransformPoint(filter.mesh.vertices[0]), Vector3.zero);
				foreach (Vector3 v in filter.mesh.vertices)
					b.Encapsulate(transform.TransformPoint(v));
				return b;
			}
		}

		internal override void AfterCopy ()
		{
			if (shown != null)
				shown = new Material(shown);
		}
	}

	public class MeshRenderer : Renderer {}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class LineRenderer : Renderer
	{
		/// <summary>
		/// An empty body: Unity moves the line's vertex at that index, but here setting a position
		/// changes nothing.
		/// </summary>
		public void SetPosition (int index, Vector3 position) {}
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material () {}

		public Material (Material source)
		{
			name = source.name;
			color = source.color;
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetTexture (string propertyName, Texture texture) { textures[propertyName] = texture; }

		public Texture GetTexture (string propertyName)
		{
			Texture texture;
			textures.TryGetValue(propertyName, out texture);
			return texture;
		}
	}

	public enum TextureFormat { Alpha8 = 1, ARGB32 = 5 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class RenderTexture : Texture {}

	// Pixels row by row from the bottom left, as Unity's.
	public class Texture2D : Texture
	{
		Color[] pixels;

		// A blank (white) placeholder, for art that is not here.
		public Texture2D () : this(64, 64) {}
		public Texture2D (int width, int height) : this(width, height, TextureFormat.ARGB32, true) {}

		/// <summary>
		/// The format and mipmap arguments are ignored, so every texture keeps full Color pixels at
		/// a single level, where Unity stores the format asked for.
		/// </summary>
		public Texture2D (int width, int height, TextureFormat format, bool mipmap) { Resize(width, height); }

		void Resize (int w, int h)
		{
			width = w;
			height = h;
			pixels = new Color[w * h];
			Array.Fill(pixels, Color.white);
		}

		public Color[] GetPixels (int miplevel = 0) { return (Color[])pixels.Clone(); }

		public Color[] GetPixels (int x, int y, int blockWidth, int blockHeight, int miplevel = 0)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int row = 0; row < blockHeight; row++)
				Array.Copy(pixels, (y + row) * width + x, block, row * blockWidth, blockWidth);
			return block;
		}

		public void SetPixels (int x, int y, int blockWidth, int blockHeight, Color[] colors, int miplevel = 0)
		{
			for (int row = 0; row < blockHeight; row++)
				Array.Copy(colors, row * blockWidth, pixels, (y + row) * width + x, blockWidth);
		}

		/// <summary>
		/// Apply does nothing here, where Unity uploads the changed pixels to the graphics card.
		/// </summary>
		public void Apply () {}

		public bool LoadImage (byte[] data)
		{
			Png png;
			// Only PNG data loads here; Unity's LoadImage also takes JPG, which makes this return
			// false.
			try { png = Png.Open(data); }
			catch (Exception) { return false; }
			Resize(png.Width, png.Height);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Pixel p = png.GetPixel(x, height - 1 - y);
					pixels[y * width + x] = new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f);
				}
			return true;
		}

		public byte[] EncodeToPNG ()
		{
			PngBuilder builder = PngBuilder.Create(width, height, true);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color c = pixels[y * width + x];
					builder.SetPixel(new Pixel(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a), false), x, height - 1 - y);
				}
			return builder.Save();
		}

		static byte ToByte (float channel) { return (byte)Math.Round(Mathf.Clamp01(channel) * 255); }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;

		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, rect = rect };
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];

		internal Mesh Copy ()
		{
			return new Mesh { name = name, vertices = (Vector3[])vertices.Clone(), uv = (Vector2[])uv.Clone(), triangles = (int[])triangles.Clone() };
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;

		internal override void AfterCopy ()
		{
			if (mesh != null)
				mesh = mesh.Copy();
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public static class Gizmos
	{
		public static void DrawWireCube (Vector3 center, Vector3 size) {}
	}
}
