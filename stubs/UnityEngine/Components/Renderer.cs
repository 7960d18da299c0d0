// Stand-in for the Unity engine: renderers (they keep materials and draw nothing).
namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material m_Material;
		[SerializeField] bool m_ReceiveShadows = true;
		[SerializeField] Rendering.ShadowCastingMode m_CastShadows = Rendering.ShadowCastingMode.On;
		// true once this renderer holds its own copy; a clone starts sharing again
		[System.NonSerialized] bool ownsMaterial;

		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public bool receiveShadows { get => m_ReceiveShadows; set => m_ReceiveShadows = value; }
		public Rendering.ShadowCastingMode shadowCastingMode { get => m_CastShadows; set => m_CastShadows = value; }

		public Material sharedMaterial
		{
			get => m_Material;
			set { m_Material = value; ownsMaterial = false; }
		}

		// The first access copies the shared material, so changes stay on this renderer.
		public Material material
		{
			get
			{
				if (!ownsMaterial && m_Material != null)
				{
					m_Material = new Material(m_Material) { name = m_Material.name + " (Instance)" };
					ownsMaterial = true;
				}
				return m_Material;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On }
}
