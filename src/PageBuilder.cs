/*
 * Builds a page object from a PageSetup. It clones the two prefab materials in the page's colors,
 * tiles border strips and one two-sided quad per cell except the hole cell, then attaches a
 * PageControl holding those materials. CreatePage stores the setup in a field that CreateRegion
 * and both CreateRect overloads read, so it must be set before they run.
 */
using UnityEngine;

public class PageBuilder : MonoBehaviour {
	public Transform pagesLink;
	
	public GameObject page1Prefab;
	public GameObject page2Prefab;
	public Texture2D gridPatternTex;

	PageSetup pageSetup;
	 
	Material page1Mat;
	Material page1bMat;
	Material page1cMat;
	Material page2Mat;

	void Start() {	
	}

	public PageControl CreatePage(PageSetup pageSetup, PageMaterial pageMaterial) {
		this.pageSetup = pageSetup;
		var cellSize = pageSetup.CellSize;

		page1Mat = Instantiate(page1Prefab.GetComponent<Renderer>().sharedMaterial);
		page2Mat = Instantiate(page2Prefab.GetComponent<Renderer>().sharedMaterial);
		page1Mat.color = pageMaterial.color1;
		page2Mat.color = pageMaterial.color2;

		// Without cell boxes, both checker materials share page1Mat. With them, the two clones
		// differ only by a half-step texture offset, which gives alternating cells.
		if(!pageSetup.ShowCellBox) {
			page1bMat = page1cMat = page1Mat;
		} else {
			page1bMat = Instantiate(page1Mat);
			page1bMat.mainTexture = gridPatternTex;
			page1bMat.mainTextureScale = Vector2.one * 0.5f;
			page1bMat.mainTextureOffset = new Vector2(0, 0);

			page1cMat = Instantiate(page1Mat);
			page1cMat.mainTexture = gridPatternTex;
			page1cMat.mainTextureScale = Vector2.one * 0.5f;
			page1cMat.mainTextureOffset = new Vector2(0, 0.5f);
		}


		var page = new GameObject();
		page.name = "Page";
		page.transform.parent = pagesLink;
		page.transform.localPosition = Vector3.zero;
		page.transform.localScale = Vector3.one;
		page.transform.localRotation = Quaternion.Euler(90, 0, 0);

		CreateRegion(page.transform, cellSize, pageSetup.holex, pageSetup.holey);

		var pagectrl = page.AddComponent<PageControl>();
		pagectrl.PageSetup = pageSetup;
		pagectrl.holePosition = pageSetup.HolePos;
		pagectrl.mat1 = page1Mat;
		pagectrl.mat1b = page1bMat;
		pagectrl.mat1c = page1cMat;
		pagectrl.mat2 = page2Mat;
		pagectrl.PageMaterial = pageMaterial;
		return pagectrl;
	}

	private void CreateRegion(Transform parent, Vector2 cellSize, int holex, int holey) {
		var lbBorder = pageSetup.LbBorder;
		var rtBorder = pageSetup.RtBorder;
		var size = pageSetup.PageSize;

		if(rtBorder.y > 0) {
			CreateRect(parent, Vector2.zero, new Vector2(size.x, rtBorder.y), page1Mat, page2Mat); 
		}

		if(lbBorder.y > 0) {
			CreateRect(parent, new Vector2(0, size.y-lbBorder.y), new Vector2(size.x, lbBorder.y), page1Mat, page2Mat);
		}

		if(lbBorder.x > 0) {
			CreateRect(parent, new Vector2(0, rtBorder.y), new Vector2(lbBorder.x, size.y - lbBorder.y - rtBorder.y), page1Mat, page2Mat);
		}

		if(rtBorder.x > 0) {
			CreateRect(parent, new Vector2(size.x - rtBorder.x, rtBorder.y), new Vector2(rtBorder.x, size.y - lbBorder.y - rtBorder.y), page1Mat, page2Mat);
		}

		Vector2 pos;
		
		// Shifts the checker phase by the grid's half sizes; for 3x3 it is (1 + 1) % 2 = 0.
		int offset = (pageSetup.NumRows / 2 + pageSetup.NumCols / 2) % 2;

		for(int i=0; i<pageSetup.NumRows; i++) {
			// Row i is laid below the lbBorder strip, one cell height per row.
			pos.y = size.y - lbBorder.y - cellSize.y * (i+1);

			for(int j=0; j<pageSetup.NumCols; j++) {
			
				if(j == holex && i == holey) {
					continue;
				}

				pos.x = pageSetup.LbBorder.x + cellSize.x * j;

				var mat = page1Mat;

				// Only cells passing CheckPosition get the checker texture, and the others keep
				// the plain material.
				if(pageSetup.CheckPosition(j, i)) {
					if((j + i + offset) % 2 == 0) {
						mat = page1bMat;
					} else {
						mat = page1cMat;
					}
				}

				CreateRect(parent, pos, cellSize, mat, page2Mat);
			}
		}
	}

	private void CreateRect(Transform parent, Vector2 origin, Vector2 sz, Material mat1, Material mat2) {
		Vector3 pos;
		pos.z = 0;
		pos.x = origin.x + sz.x * 0.5f;
		pos.y = origin.y + sz.y * 0.5f;

		// The front face uses the first material at 0 degrees, and the back face uses the second,
		// turned 180 degrees.
		CreateRect(parent, pos, new Vector3(sz.x, sz.y, 1), 0, page1Prefab, mat1);
		CreateRect(parent, pos, new Vector3(sz.x, sz.y, 1), 180, page2Prefab, mat2);

	}
	private GameObject CreateRect(Transform parent, Vector3 pos, Vector3 sz, float rot, GameObject prefab, Material mat) {
		GameObject obj = Instantiate(prefab);
		obj.transform.parent = parent;
		obj.transform.localPosition = pos;
		// The slight oversize makes neighbouring tiles overlap.
		obj.transform.localScale = sz + new Vector3(0.005f, 0.005f, 0);
		obj.transform.localRotation = Quaternion.Euler(rot, 0, 0);
		obj.GetComponent<Renderer>().sharedMaterial = mat;

		var interval = pageSetup.CreationInterval * 0.15f;

		// Tiles grow in only when the creation interval exceeds about 0.67. An interval of 2 gives
		// a 0.3 second animation.
		if(interval > 0.1f) {
			iTween.ScaleFrom(obj, Vector3.zero, interval);
		}

		return obj;
	}


}
