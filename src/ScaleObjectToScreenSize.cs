using UnityEngine;

public class ScaleObjectToScreenSize : MonoBehaviour {

	public enum Alignment {
		Top, Center, Bottom,
	}

	public Camera refCamera;
	public Alignment alignment = Alignment.Center;

	/// <summary>
	/// Scales by the larger factor so the object covers the whole view while keeping its
	/// proportions; the overflowing axis is cropped. Example: scale (1,1), size 5, aspect 0.5 gives
	/// factors 10 and 5, so scale 10.
	/// </summary>
	void Start () {
		Vector3 orgPos = transform.localPosition;
		Vector3 orgScale = transform.localScale;

		float viewportHeightHalf = refCamera.orthographicSize;
		float heightScale = viewportHeightHalf * 2 / orgScale.y;
		float widthScale = viewportHeightHalf * 2 * refCamera.aspect / orgScale.x;

		transform.localScale = orgScale * Mathf.Max(heightScale, widthScale);

		float alignOffset = 0;
		switch (alignment) {
		case Alignment.Top:
			alignOffset = GetAlignOffset();
			break;
		case Alignment.Bottom:
			alignOffset = -GetAlignOffset();
			break;
		default:
			break;
		}
		transform.localPosition = orgPos + Vector3.down * alignOffset;

	}

	float GetAlignOffset() {
		// all sprites are resized with adjust as height of sprite is matched to height of screen.
		// so we have to resize again when calculate align offset
		float width_height_ratio_of_image = transform.localScale.x / transform.localScale.y;
		// This is half of the amount by which the scaled height exceeds the screen height.
		// Example: scale (5,12), aspect 0.5: 2.4 - 2 = 0.4, times 2.5 gives 1, because the screen
		// is 10 high and the sprite is 12.
		float excessHeightPerWidth = 1.0f / width_height_ratio_of_image - 1.0f / refCamera.aspect;
		return excessHeightPerWidth * (transform.localScale.x * 0.5f);
	}
}
