// Stand-in for the Unity engine: Camera (projection math only), Screen and RectTransformUtility.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width => 720;
		public static int height => 1280;
	}

	// Looks along its transform's forward axis; the transform's scale is ignored, as in the engine.
	public class Camera : Behaviour
	{
		[SerializeField] bool m_Orthographic;
		[SerializeField] float m_OrthographicSize = 5;
		[SerializeField] float m_FieldOfView = 60;
		[SerializeField] float m_NearClipPlane = 0.3f;

		public bool orthographic { get => m_Orthographic; set => m_Orthographic = value; }
		public float orthographicSize { get => m_OrthographicSize; set => m_OrthographicSize = value; }

		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
		public Rect pixelRect => new Rect(0, 0, pixelWidth, pixelHeight);
		public float aspect => (float)pixelWidth / pixelHeight;

		// The first enabled camera on an active object tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (var c in FindObjectsOfType<Camera>())
					if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		// Half the view's height at a distance in front of the camera.
		float HalfHeight(float depth) => m_Orthographic ? m_OrthographicSize : depth * Mathf.Sin(m_FieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(m_FieldOfView * 0.5f * Mathf.Deg2Rad);

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(local.z);
			return new Vector3(local.x / (2 * h * aspect) + 0.5f, local.y / (2 * h) + 0.5f, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			var local = new Vector3((position.x - 0.5f) * 2 * h * aspect, (position.y - 0.5f) * 2 * h, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var v = WorldToViewportPoint(position);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) =>
			ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));

		// Starts on the near plane; parallel to forward when orthographic, from the eye otherwise.
		public Ray ScreenPointToRay(Vector3 position)
		{
			var origin = ScreenToWorldPoint(new Vector3(position.x, position.y, m_NearClipPlane));
			return new Ray(origin, m_Orthographic ? transform.rotation * Vector3.forward : origin - transform.position);
		}
	}

	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) =>
			cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);
	}
}
