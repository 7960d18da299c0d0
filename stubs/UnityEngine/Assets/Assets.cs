// Stand-in for the Unity engine: inert asset objects (material, textures, sprite, font, shader, clip, text).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

		// Every shader name is known; the same name gives the same shader.
		public static Shader Find(string name)
		{
			if (!found.TryGetValue(name, out var s)) found[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		[SerializeField] Shader m_Shader;
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] Texture m_MainTexture;
		[SerializeField] Vector2 m_Scale = Vector2.one;
		[SerializeField] Vector2 m_Offset;

		public Material(Shader shader) { m_Shader = shader; }
		public Material(Material source)
		{
			name = source.name;
			m_Shader = source.m_Shader; m_Color = source.m_Color; m_MainTexture = source.m_MainTexture;
			m_Scale = source.m_Scale; m_Offset = source.m_Offset;
		}

		public Shader shader { get => m_Shader; set => m_Shader = value; }
		public Color color { get => m_Color; set => m_Color = value; }
		public Texture mainTexture { get => m_MainTexture; set => m_MainTexture = value; }
		public Vector2 mainTextureScale { get => m_Scale; set => m_Scale = value; }
		public Vector2 mainTextureOffset { get => m_Offset; set => m_Offset = value; }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Sprite : Object
	{
		Sprite() { }

		// Nothing draws the sprite, so only the texture's name is kept.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
			new Sprite { name = texture != null ? texture.name : "" };
	}

	public class Font : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class TextAsset : Object
	{
		[SerializeField] string m_Text;

		public TextAsset(string text) { m_Text = text; }

		public string text => m_Text;
	}
}
