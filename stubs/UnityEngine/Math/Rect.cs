// Stand-in for the Unity engine: axis-aligned 2D rectangle.
namespace UnityEngine
{
	public struct Rect
	{
		public float width, height;

		// Nothing reads a rectangle's position, so only its size is kept.
		public Rect(float x, float y, float width, float height) { this.width = width; this.height = height; }

		public Vector2 size => new Vector2(width, height);
	}
}
