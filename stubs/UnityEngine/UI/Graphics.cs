// Stand-in for the Unity engine: UI graphics (Graphic, Text, Image, RawImage, Shadow, VertexHelper); they draw nothing.
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, MiddleCenter = 4 }
	public enum HorizontalWrapMode { Overflow = 1 }
	public enum VerticalWrapMode { Overflow = 1 }
}

namespace UnityEngine.UI
{
	// The mesh a graphic would draw; nothing is drawn, so it holds nothing.
	public class VertexHelper
	{
		public void Clear() { }
	}

	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] Color m_Color = Color.white;

		public virtual Color color { get => m_Color; set => m_Color = value; }

		// Nothing is drawn, so a graphic's mesh stays empty unless a subclass fills it.
		protected virtual void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }
	}

	public class Text : Graphic
	{
		[SerializeField] string m_Text = "";
		[SerializeField] Font m_Font;
		[SerializeField] int m_FontSize = 14;
		[SerializeField] TextAnchor m_Alignment = TextAnchor.UpperLeft;
		[SerializeField] HorizontalWrapMode m_HorizontalOverflow;
		[SerializeField] VerticalWrapMode m_VerticalOverflow;

		public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
		public Font font { get => m_Font; set => m_Font = value; }
		public int fontSize { get => m_FontSize; set => m_FontSize = value; }
		public TextAnchor alignment { get => m_Alignment; set => m_Alignment = value; }
		public HorizontalWrapMode horizontalOverflow { get => m_HorizontalOverflow; set => m_HorizontalOverflow = value; }
		public VerticalWrapMode verticalOverflow { get => m_VerticalOverflow; set => m_VerticalOverflow = value; }
	}

	public class Image : Graphic
	{
		[SerializeField] Sprite m_Sprite;

		public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
	}

	public class RawImage : Graphic
	{
		[SerializeField] Texture m_Texture;

		public Texture texture { get => m_Texture; set => m_Texture = value; }
	}

	public class Shadow : UIBehaviour
	{
		[SerializeField] Vector2 m_EffectDistance = new Vector2(1, -1);

		public Vector2 effectDistance { get => m_EffectDistance; set => m_EffectDistance = value; }
	}
}
