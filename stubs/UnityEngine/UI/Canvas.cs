// Stand-in for the Unity engine: Canvas, CanvasGroup, CanvasScaler, GraphicRaycaster (settings only, no layout).
using UnityEngine.EventSystems;

namespace UnityEngine
{
	/// <summary>
	/// Only ScreenSpaceCamera is defined, with Unity's value 1; Unity also has ScreenSpaceOverlay
	/// and WorldSpace.
	/// </summary>
	public enum RenderMode { ScreenSpaceCamera = 1 }

	public class Canvas : Behaviour
	{
		[SerializeField] RenderMode m_RenderMode;
		[SerializeField] Camera m_Camera;
		[SerializeField] float m_PlaneDistance = 100;
		[SerializeField] string m_SortingLayerName = "Default";

		public RenderMode renderMode { get => m_RenderMode; set => m_RenderMode = value; }
		public Camera worldCamera { get => m_Camera; set => m_Camera = value; }
		public float planeDistance { get => m_PlaneDistance; set => m_PlaneDistance = value; }
		public string sortingLayerName { get => m_SortingLayerName; set => m_SortingLayerName = value; }
		// A screen-space canvas covers the whole screen.
		public Rect pixelRect => new Rect(0, 0, Screen.width, Screen.height);
	}

	public class CanvasGroup : Behaviour
	{
		[SerializeField] float m_Alpha = 1;
		[SerializeField] bool m_Interactable = true;
		[SerializeField] bool m_BlocksRaycasts = true;

		public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
		public bool interactable { get => m_Interactable; set => m_Interactable = value; }
		public bool blocksRaycasts { get => m_BlocksRaycasts; set => m_BlocksRaycasts = value; }
	}
}

namespace UnityEngine.UI
{
	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode { ScaleWithScreenSize = 1 }
		/// <summary>
		/// Empty here; Unity defines MatchWidthOrHeight, Expand and Shrink.
		/// </summary>
		public enum ScreenMatchMode { }

		[SerializeField] ScaleMode m_UiScaleMode;
		[SerializeField] Vector2 m_ReferenceResolution = new Vector2(800, 600);
		[SerializeField] ScreenMatchMode m_ScreenMatchMode;
		[SerializeField] float m_MatchWidthOrHeight;
		[SerializeField] float m_DynamicPixelsPerUnit = 1;
		[SerializeField] float m_ReferencePixelsPerUnit = 100;

		public ScaleMode uiScaleMode { get => m_UiScaleMode; set => m_UiScaleMode = value; }
		public Vector2 referenceResolution { get => m_ReferenceResolution; set => m_ReferenceResolution = value; }
		public ScreenMatchMode screenMatchMode { get => m_ScreenMatchMode; set => m_ScreenMatchMode = value; }
		public float matchWidthOrHeight { get => m_MatchWidthOrHeight; set => m_MatchWidthOrHeight = value; }
		public float dynamicPixelsPerUnit { get => m_DynamicPixelsPerUnit; set => m_DynamicPixelsPerUnit = value; }
		public float referencePixelsPerUnit { get => m_ReferencePixelsPerUnit; set => m_ReferencePixelsPerUnit = value; }
	}

	/// <summary>
	/// Empty body: Unity's component raycasts against the canvas's graphics for pointer input,
	/// while this one does nothing.
	/// </summary>
	public class GraphicRaycaster : UIBehaviour
	{
	}
}
