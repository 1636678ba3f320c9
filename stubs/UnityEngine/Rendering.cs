// Stand-in for the Unity engine: rendering holders (Renderer, MeshRenderer, Material, Shader,
// Texture, Texture2D, Light, GUIText). They keep what is set on them; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		/// <summary>
		/// Any name gives a shader, made on its first request and returned again after that. Unity
		/// returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader s;
			if (!s_Shaders.TryGetValue(name, out s)) s_Shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Texture : Object
	{
		/// <summary>
		/// Always 0 in this stub, where Unity gives the texture's height in pixels.
		/// </summary>
		public int height { get { return 0; } }
	}

	// A blank texture: no image is decoded.
	public sealed class Texture2D : Texture
	{
		internal Texture2D() { }
	}

	public sealed class Material : Object
	{
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

		/// <summary>
		/// The shader argument is ignored here; in Unity it becomes the material's shader.
		/// </summary>
		public Material(Shader shader) { }

		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			foreach (KeyValuePair<string, Color> c in source.m_Colors) m_Colors[c.Key] = c.Value;
		}

		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		public Color color { get { return _GetColor("_Color"); } set { SetColor("_Color", value); } }

		public void SetColor(string propertyName, Color color) { m_Colors[propertyName] = color; }

		Color _GetColor(string propertyName)
		{
			Color c;
			return m_Colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}
	}

	public class Renderer : Component
	{
		[SerializeField] Material m_SharedMaterial;
		Material m_Material;	// this renderer's own copy, made on first use as in Unity

		public Material material
		{
			get
			{
				if (m_Material == null)
					m_Material = m_SharedMaterial != null ? new Material(m_SharedMaterial) : new Material((Shader)null);
				return m_Material;
			}
			set { m_Material = m_SharedMaterial = value; }
		}

		public Material[] materials { get { return new Material[] { material }; } }
	}

	public sealed class MeshRenderer : Renderer { }

	public sealed class Light : Behaviour
	{
		[SerializeField] Color m_Color = Color.white;
		public Color color { get { return m_Color; } set { m_Color = value; } }
	}

	public sealed class GUIText : Behaviour
	{
		[SerializeField] string m_Text = "";
		public string text { get { return m_Text; } set { m_Text = value; } }
	}
}
