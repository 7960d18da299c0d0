/*
 * Shows a hole effect at a position with a punch-scale pop, colored from the last flipped page.
 */
using UnityEngine;

public class TearedHole : MonoBehaviour {
	public Material material;
	public Renderer leftMesh;
	public Renderer rightMesh;
	public Renderer backMesh;
	public Renderer frontMesh;
	public Renderer holeMesh;

	void Start() {
	}
	
	public void Hide() {
		gameObject.SetActive(false);
	}

	public void ShowAt(Vector3 pos) {
		gameObject.SetActive(true);

		var pmat = PageManager.Instance.LastFlippedPageMaterial;
		// Next swaps the pair, so the hole, the sides and the back all get color1, and only the
		// front gets color2.
		var nextMat = pmat.Next();

		holeMesh.material.color = nextMat.color2;
		leftMesh.material.color = pmat.color1;
		rightMesh.material.color = pmat.color1;
		backMesh.material.color = pmat.color1;
		frontMesh.material.color = pmat.color2;

		transform.localPosition = pos;
		iTween.PunchScale(gameObject, Vector3.up * 0.5f, 1.0f);
	}
}
