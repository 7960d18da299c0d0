/*
 * Drives one page's flip: MovePage advances time and sets the rotation, FireEvents raises the
 * half-flip and flip events once each, and helpers locate the page's hole for pass tests.
 * PageMaterial is a color pair that Next swaps.
 */
using UnityEngine;
using System;

public struct PageMaterial {
	public Color color1;
	public Color color2;
	
	public PageMaterial(Color c1, Color c2) {
		color1 = c1;
		color2 = c2;
	}

	public PageMaterial Next() {
		return new PageMaterial(color2, color1);
	}
}

public class PageControl : MonoBehaviour {
	private static readonly float PAGE_START_ROTATION = 90f;
	private static readonly float PAGE_END_ROTATION = -90f;

	public PageSetup PageSetup { get; set; }
	public PageMaterial PageMaterial { get; set; }
	public PageBuildParam BuildParam { get; set; }

	public float flipAnimationLength = 3.0f;
    private float flipMidPoint = 0.7f;

	
	public Vector2 holePosition;
	public Material mat1;
	public Material mat1b;
	public Material mat1c;
	public Material mat2;

	private float time = 0f;
	private int pageNumVal = 0;
	private bool halfFlipped = false;
	private bool pageFlipped = false;
	
	public float AnimationProgress {
		get {
			return time / flipAnimationLength;
		}
	}

	public bool IsHalfFlipped { get { return halfFlipped; } }
	public bool IsFlipped { get { return pageFlipped; } }

	public event Action<PageControl> onHalfFlipped = (x) => {};
	public event Action<PageControl> onPageFlipped = (x) => {};
	
	/// <summary>
	/// Rotation goes from 90 to 0 with a smooth step until flipMidPoint, then eases quadratically
	/// to -90 at the end of the animation.
	/// </summary>
	public float PageRotation {
		get {
            float progress = AnimationProgress;
			float rot = 0f;

            if (progress < 0) {
                rot = PAGE_START_ROTATION;
            } else if (progress < flipMidPoint) {
                rot = Mathf.SmoothStep(PAGE_START_ROTATION, 0, progress / flipMidPoint);
            } else if (progress < 1) {
                float fr = (progress - flipMidPoint) / (1 - flipMidPoint);
                fr *= fr;
                rot = Mathf.Lerp(0, PAGE_END_ROTATION, fr);
            } else {
                rot = PAGE_END_ROTATION;
            }
			return rot;
		}
	}
	
	void Start () {
	}

	void OnDestroy () {
		// The materials are this page's own clones (PageBuilder.CreatePage), so they go with it.
		Destroy(mat1);
		Destroy(mat1b);
		Destroy(mat1c);
		Destroy(mat2);
	}

	public void Init() {
		// The mid point scales with length: 0.5 s or less gives 0.3, 1 s or more gives 0.7, and
		// 0.75 s gives 0.5. Call this after setting flipAnimationLength.
		flipMidPoint = Mathf.Lerp(0.3f, 0.7f, Mathf.Clamp01(flipAnimationLength * 2 - 1));
	}

	public void MovePage(float deltaTime) {
		// Time stops once the page is flipped, and FireEvents raises the events separately.
		if(pageFlipped || deltaTime <= 0) {
			return;
		}
		
		time += deltaTime;

        UpdateRotation(PageRotation);
	}

	public void FireEvents() {
		float rot = PageRotation;
		

		// The threshold is 0 degrees, which is crossed just after progress passes flipMidPoint.
		if(!halfFlipped && rot < (PAGE_START_ROTATION + PAGE_END_ROTATION) * 0.5f) {
			halfFlipped = true;

			onHalfFlipped(this);
		}

		if(!pageFlipped && time > flipAnimationLength) {
			pageFlipped = true;

			onPageFlipped(this);
		}
	}

	public float TimeToHalfFlip() {
		if(pageFlipped) {
			return 0;
		}

		// Matches the half-flip point: 3 s with a mid point of 0.7 gives 2.1 s.
		return Mathf.Max(0, flipMidPoint * flipAnimationLength - time);
	}
	
	private void UpdateRotation(float rot) {
		transform.localRotation = Quaternion.Euler(rot, 0, 0);
	}

	public Vector3 GetPassPosition() {
		return new Vector3(holePosition.x, 0, holePosition.y);
	}


	public Vector3 GetPassPositionInWorld() {
		// The hole's y is taken from the page height before the point is transformed.
		var pos = new Vector3(holePosition.x, PageSetup.PageSize.y - holePosition.y, 0);
		return transform.TransformPoint(pos);
	}

	public bool TestPass(Vector3 playerPos) {
		var delta = GetPassPosition() - playerPos;
		var cellSize = PageSetup.CellSize;

		// Passes when the player is strictly within half a cell of the hole center on both x and
		// z.
		return Mathf.Abs(delta.x) < cellSize.x*0.5f &&
				Mathf.Abs(delta.z) < cellSize.y*0.5f;
	}

	public int PageNum {
		get { return pageNumVal; }
		set {
			if(pageNumVal != value) {
				pageNumVal = value;
			}
		}
	}
}
