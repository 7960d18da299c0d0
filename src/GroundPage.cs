/*
 * Keeps the ground under the pages in step with PageManager. On page creation it retextures the
 * second ground layer and fades it to the new page's second color, on a flip it moves a hole mark
 * over the page's hole, and on clearing it stops the fade and matches the two layers.
 */
using UnityEngine;

public class GroundPage : MonoBehaviour {
	public Renderer groundRenderer1;
	public Renderer groundRenderer2;
	public Transform holeMark;
	
	private Texture checkPatternTexture;

	void Start() {
		groundRenderer2.enabled = true;

		var renderer = holeMark.GetComponent<Renderer>();
		renderer.enabled = false;

		// The starting texture is kept so it can be put back for pages that show cell boxes.
		checkPatternTexture = groundRenderer2.material.mainTexture;

		PageManager.Instance.onCreatePage += OnCreatePage;
		PageManager.Instance.onPageFlipped += OnFlippedPage;
		PageManager.Instance.onClearPages += OnClearPages;

		UpdateColors();
	}

	private void UpdateColors() {
		var pmat = PageManager.Instance.LastFlippedPageMaterial;
		groundRenderer1.material.color = pmat.color2;
		groundRenderer2.material.color = pmat.color2;
	}

	private void OnCreatePage(PageControl pc) {
		if(PageManager.Instance.NumPages == 1) {
			groundRenderer1.material.color = pc.mat1.color;
			groundRenderer2.material.color = pc.mat1.color;
		}

		groundRenderer2.material.mainTexture = pc.PageSetup.ShowCellBox ? checkPatternTexture : null;
		groundRenderer2.material.mainTextureOffset = Vector2.zero;
		// Tiles half as many times as the grid has cells per side, e.g. 1.5 for a 3x3 page.
		groundRenderer2.material.mainTextureScale = new Vector2(pc.PageSetup.NumCols, pc.PageSetup.NumRows) * 0.5f;

		iTween.ColorTo(groundRenderer2.gameObject, iTween.Hash(
			"color", pc.mat2.color,
			"time", 0.8f,
			"easetype", "easeInQuad"
			));
	}

	private void OnFlippedPage(PageControl pc, bool passed) {
		Vector3 pos = holeMark.localPosition;
		Vector3 scale = pc.PageSetup.CellSize;

		// Page hole coordinates map x to x and y to z, and the mark takes the cell size with unit
		// depth.
		scale.z = 1;
		pos.x = pc.holePosition.x;
		pos.z = pc.holePosition.y;
		holeMark.localPosition = pos;
		holeMark.localScale = scale;

		var renderer = holeMark.GetComponent<Renderer>();
		renderer.enabled = true;

		groundRenderer1.material.color = pc.mat2.color;
		renderer.material.color = pc.mat1.color;
	}

	void OnClearPages() {
		iTween.Stop(groundRenderer2.gameObject);
		groundRenderer2.material.color = groundRenderer1.material.color;
	}

	public void HideHomeMark() {
		var renderer = holeMark.GetComponent<Renderer>();
		renderer.enabled = false;
	}
}
