/*
 * Shows a grid of marks where the player can stand, one per cell passing CheckPosition, and can
 * highlight the mark under the first page's hole with a color and texture while it spins. Marks
 * live in a list indexed row by row, with null for unused cells, and are rebuilt only when the
 * grid size or position function changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerPositionMarks : MonoBehaviour {
	public GameObject prefab;
	public Texture highlightTexture;

	PageSetup pageSetup;
	int numRows;
	int numCols;

	GameObject curHighlightMark;

	List<GameObject> marks = new List<GameObject>();
	Color originalColor;
	public Texture originalTexture;

	void Start() {
		originalColor = prefab.GetComponent<Renderer>().sharedMaterial.color;
		originalTexture = prefab.GetComponent<Renderer>().sharedMaterial.mainTexture;
	}
	
	void Update() {
		if(curHighlightMark) {
			// The highlighted mark spins 180 degrees per second about its local z axis.
			var objrot = curHighlightMark.transform.localRotation.eulerAngles;
			objrot.z -= Time.deltaTime * 180;
			curHighlightMark.transform.localRotation = Quaternion.Euler(objrot);
		}

		foreach(var mark in marks) {
			if(mark != null && !ReferenceEquals(mark, curHighlightMark)) {
				// Null slots (cells that fail the position check) are skipped, and the highlighted
				// mark so it stays visible even when position marks are hidden.
				mark.GetComponent<Renderer>().enabled = pageSetup.ShowPlayerPositions;
			}
		}
	}

	public void UpdateMarks(PageSetup ps) {
		if(pageSetup.NumCols != ps.NumCols ||
			pageSetup.NumRows != ps.NumRows ||
			pageSetup.PositionFunc != ps.PositionFunc) {

			// Compared against the previous setup before it is replaced below.
			CreateMarks(ps);
		}
		
		pageSetup = ps;
		// The parent sits at cell (0,0) and is scaled by cell size, so marks at local (j,0,i) land
		// one cell apart.
		Vector2 posOrigin = pageSetup.CellPosAt(0, 0);
		Vector2 cellSize = pageSetup.CellSize;
		
		Vector3 pos = transform.localPosition;
		pos.x = posOrigin.x;
		pos.z = posOrigin.y;
		transform.localPosition = pos;
		transform.localScale = new Vector3(cellSize.x, 1, cellSize.y);
	}

	private GameObject MarkAt(int x, int y) {
		if(x >= 0 && x < numCols && y >= 0 && y < numRows) {
			// Row-major index: on a 3-column grid, cell (2,1) is 5.
			int index = y * numCols + x;
			if(index < marks.Count) {
				return marks[index];
			}
		}
		return null;
	}
	
	private void CreateMarks(PageSetup pageSetup) {
		// The highlight is restored first because its mark may be destroyed or moved.
		HideHighlightPosition();

		numRows = pageSetup.NumRows;
		numCols = pageSetup.NumCols;

		int cnt = numRows * numCols;
		if(marks.Capacity < cnt) {
			marks.Capacity = cnt;
		}

		for(int i=0; i<numRows; i++) {
			for(int j=0; j<numCols; j++) {
				int index = i * numCols + j;

				if(index >= marks.Count) {
					// The list only grows, and slots beyond the grid are destroyed and nulled at
					// the end.
					marks.Add(null);
				}
				
				if(pageSetup.CheckPosition(j, i)) {
					GameObject obj = marks[index];
					if(obj == null) {
						obj = Instantiate(prefab);
						marks[index] = obj;
					}

					Vector3 pos = new Vector3(j,0,i);
					
					obj.transform.parent = transform;
					obj.transform.localPosition = pos;
					// Marks are slightly smaller than a cell.
					obj.transform.localScale = Vector3.one * 0.85f;
				} else {
					Destroy(marks[index]);
					marks[index] = null;
				}
			}
		}

		for(int i=cnt; i<marks.Count; i++) {
			Destroy(marks[i]);
			marks[i] = null;
		}
	}

	public void HideHighlightPosition() {
		if(curHighlightMark != null) {
			curHighlightMark.transform.localRotation = prefab.transform.localRotation;
			curHighlightMark.GetComponent<Renderer>().material.color = originalColor;
			curHighlightMark.GetComponent<Renderer>().material.mainTexture = originalTexture;
			curHighlightMark.GetComponent<Renderer>().enabled = pageSetup.ShowPlayerPositions;
		}
		curHighlightMark = null;
	}

	public void HighlightPosition(Color color) {
		var page = PageManager.Instance.FirstPage;
		if(page == null)
			return;

		Vector3 pos = page.GetPassPosition();
		int x, y;
		
		pageSetup.PositionToCell(pos, out x, out y);
		var mark = MarkAt(x, y);
		// A different cell restores the previous highlight, and when the hole has no mark, nothing
		// stays highlighted.
		if(curHighlightMark != mark) {
			HideHighlightPosition();
		}

		if(mark != null) {
			mark.GetComponent<Renderer>().enabled = true;
			mark.GetComponent<Renderer>().material.color = color;
			mark.GetComponent<Renderer>().material.mainTexture = highlightTexture;

			curHighlightMark = mark;
		}
	}
}
