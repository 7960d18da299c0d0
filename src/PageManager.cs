/*
 * Drives a stream of flipping pages. Each frame it advances live pages by time scaled with
 * PageSpeed, fires their events, removes and destroys flipped ones, and creates the next page once
 * the creation delay runs out. The listener supplies each page's PageSetup and decides on flip
 * whether it hit bottom; the events mirror those callbacks. PageSetup lays a grid of cells inside
 * the page borders and maps world points to valid cells, searching outward in rings when
 * PositionFunc rejects one.
 */
using UnityEngine;
using System.Collections.Generic;

public interface PageManagerListener {
	PageSetup GetPageSetup (int pageNum);
	void OnCreatePage(PageControl pc);
	void OnHalfFlipped(PageControl pc);
	bool OnPageFlipped (PageControl pc);
}

public class PageManager : MonoBehaviour {
	public event System.Action onClearPages = delegate() {};
	public event System.Action<PageControl> onCreatePage = delegate(PageControl x) {};
	public event System.Action<PageControl> onHalfFlipped = delegate(PageControl x) {};
	public event System.Action<PageControl, bool> onPageFlipped = delegate(PageControl x, bool y) {};
	public PageManagerListener listener;

	static PageManager instance;
	List<PageControl> pages = new List<PageControl> ();

	PageMaterial lastPageMaterial;
	PageMaterial lastFlippedPageMaterial;
	int pageMaterialSeq;

	float delayBeforeNextCreation;
	int pageNumSeq;

	public PageManager() {
		Paused = false;
		PageSpeed = 1;
	}

	public static PageManager Instance {
		get { return instance; }
	}

	public PageControl FirstPage {
		get {
			return pages.Count > 0 ? pages[0] : null;
		}
	}

	public int NumPages {
		get { return pages.Count; }
	}

	public bool Paused {
		get;
		set;
	}

	public float PageSpeed {
		get;
		set;
	}

	public PageMaterial LastFlippedPageMaterial {
		get { return lastFlippedPageMaterial; }
	}

	void Awake () {
		instance = this;
		lastPageMaterial = new PageMaterial ();
	}

	void Start () {
		// Needs at least one page material, since the count serves as both the random range and
		// the modulus. The sequence starts at a random index and then steps through all materials
		// in turn.
		pageMaterialSeq = Random.Range(0, GameResources.Instance.GetNumPageMaterials ());
		RandomPageColors ();
		lastFlippedPageMaterial = lastPageMaterial;
	}

	public void RandomPageColors () {
		pageMaterialSeq = (pageMaterialSeq + 1) % GameResources.Instance.GetNumPageMaterials ();
		lastPageMaterial = GameResources.Instance.GetPageMaterial (pageMaterialSeq);
	}

	void OnDestroy () {
		instance = null;
	}

	// Update is called once per frame
	void Update () {
		if (Paused) {
			return;
		}

		MoveByTime (Time.deltaTime * PageSpeed);

		int i = 0;
		// The index advances only when nothing is removed, so no page is skipped. OnPageFlipped
		// runs before Destroy.
		while (i < pages.Count) {
			var pc = pages [i];
			pc.FireEvents ();
			if (pc.IsFlipped) {
				pages.RemoveAt (i);
				OnPageFlipped (pc);
				Destroy (pc.gameObject);
			} else {
				++i;
			}
		}

		// Paused is checked again because the page callbacks above can set it during this frame.
		if (delayBeforeNextCreation <= 0 && !Paused) {
			CreateNextPage ();
		}
	}

	void MoveByTime(float deltaTime) {
		for (int i = 0; i < pages.Count; i++) {
			var pc = pages [i];
			pc.MovePage (deltaTime);
		}

		// The delay counts down in scaled time, so with PageSpeed 2 a 2-second CreationInterval
		// passes in 1 real second.
		if (delayBeforeNextCreation > 0f) {
			delayBeforeNextCreation -= deltaTime;
		}
	}

	public void MoveToHalfFlipped () {
		if (pages.Count == 0) {
			CreateNextPage ();
		}

		var page = FirstPage;
		if (page != null) {
			MoveByTime (page.TimeToHalfFlip ());
		}
	}

	public void OnHalfFlipped(PageControl pc) {
		listener.OnHalfFlipped (pc);
		onHalfFlipped (pc);
	}

	public void OnPageFlipped(PageControl pc) {
		lastFlippedPageMaterial = pc.PageMaterial;
		bool hitBottom = listener.OnPageFlipped (pc);
		AudioFx.Instance.OnPageFlipped (pc, hitBottom);
		onPageFlipped (pc, hitBottom);
	}

	public void OnGameOver() {
		pageNumSeq = 0;
	}

	public void CreateNextPage() {
		int pageNum = ++pageNumSeq;
	
		var pageSetup = listener.GetPageSetup (pageNum);

		lastPageMaterial = lastPageMaterial.Next();

		CreateNextPage (pageSetup, pageNum);
		delayBeforeNextCreation = pageSetup.CreationInterval;
	}

	private void CreateNextPage(PageSetup pageSetup, int pageNum) {
		var pb = GetComponent<PageBuilder> ();
		// A material given in the setup overrides the one advanced by Next(), and it becomes the
		// base for the next page.
		if (pageSetup.pageMaterial != null) {
			lastPageMaterial = (PageMaterial)pageSetup.pageMaterial;
		}
		var pc = pb.CreatePage (pageSetup, lastPageMaterial);
		// With the default CreationInterval of 2 s, the flip animation is set to 3 s.
		pc.flipAnimationLength = pageSetup.CreationInterval * 1.5f;
		pc.onHalfFlipped += OnHalfFlipped;
		pc.PageNum = pageNum;
		pc.Init ();
		pages.Add (pc);
		listener.OnCreatePage (pc);
		onCreatePage (pc);
	}

	public void ClearPages() {
		for (int i = 0; i < pages.Count; i++) {
			var pc = pages [i];
			Destroy (pc.gameObject);
		}

		pages.Clear ();
		pageNumSeq = 0;
		// Zeroing the delay lets the next unpaused Update create page 1 at once. No flip callbacks
		// fire for cleared pages.
		delayBeforeNextCreation = 0;
		onClearPages ();
	}
}

/// <summary>
/// 한 페이지의 세팅 정보. 
/// 아이템의 배치 정보 등을 결정한다.
/// </summary>
public struct PageSetup {
	public Vector2 PageSize;
	public int NumRows;
	public int NumCols;
	public Vector2 LbBorder; // x = left, y = bottom
	public Vector2 RtBorder; // x = right, y = top
	public System.Func<int, int, bool> PositionFunc;
	public System.Func<Vector3, Vector3> PositionToCellFunc;
	public bool ShowCellBox;
	public bool ShowPlayerPositions;
	public float CreationInterval;
	public int holex;
	public int holey;
	public PageMaterial? pageMaterial;

	public void ResetToDefault () {
		PageSize = Vector2.one * 5;
		NumRows = 3;
		NumCols = 3;
		LbBorder = new Vector2 (1.15f, 1.6f);
		RtBorder = new Vector2(1.15f, 0.7f);
		ShowCellBox = true;
		ShowPlayerPositions = true;
		PositionFunc = null;
		PositionToCellFunc = null;
		CreationInterval = 2f;
		holex = 0;
		holey = 0;
		pageMaterial = null;
	}

	public override string ToString () {
		return string.Format ("[PageSetup: {0}x{1}, pf={2}]", NumRows, NumCols, (PositionFunc != null) );
	}

	public Vector2 CellSize {
		get {
			// With the defaults, each cell is (5 - 1.15 - 1.15) / 3 = 0.9 wide and (5 - 1.6 - 0.7)
			// / 3 = 0.9 tall.
			var d = PageSize - LbBorder - RtBorder;
			return new Vector2 (d.x / NumCols, d.y / NumRows);
		}
	}

	public Vector2 HolePos {
		get {
			return CellPosAt (holex, holey);
		}
	}

	public Vector2 CellPosAt(int x, int y) {
		var d = CellSize;
		// With the defaults, cell (0, 0) is centred at (1.15 + 0.45, 1.6 + 0.45) = (1.6, 2.05).
		return new Vector2(d.x * (x + 0.5f), d.y * (y + 0.5f)) + LbBorder;
	}

	public void ForeachCells(System.Action<Vector2> func) {
		for(int r = 0; r < NumRows; r++) {
			for(int c = 0; c < NumCols; c++) {
				if(CheckPosition(c, r)) {
					var pos = CellPosAt(c, r);
					func(pos);
				}
			}
		}
	}

	public Vector2 RandomCellPos {
		get {
			// Returns Vector2.zero if all 20 random picks fail CheckPosition.
			const int randTryCount = 20;

			for (int k = 0; k < randTryCount; k++) {
				int c = Random.Range (0, NumCols);
				int r = Random.Range (0, NumRows);
				if(!CheckPosition(c, r)) {
					continue;
				}
				return CellPosAt (c, r);
			}

			return Vector2.zero;
		}
	}

	/// <summary>
	/// World x and z become the page's 2D coordinates. Indices are truncated and clamped, so points
	/// past a border snap to the edge cell.
	/// </summary>
	public void PositionToCell(Vector3 pos3, out int x, out int y) {
		Vector2 pos = new Vector2 (pos3.x, pos3.z);
		var csz = CellSize;

		x = Mathf.Clamp ((int)((pos.x - LbBorder.x) / csz.x), 0, NumCols - 1);
		y = Mathf.Clamp ((int)((pos.y - LbBorder.y) / csz.y), 0, NumRows - 1);

		if(CheckPosition(x, y)) {
			// good
		} else {
			// bad
			FindValidPosition (pos, ref x, ref y);
		}
	}

	private void FindValidPosition (Vector2 pos, ref int x, ref int y) {
		// Rings of radius 1 to 9 are tried, and the first ring with any valid cell wins. If no
		// ring has one, x and y keep the rejected cell.
		for (int radius = 1; radius < 10; radius++) {
			if (FindValidPositionWithRadius (pos, radius, ref x, ref y)) {
				break;
			}
		}
	}

	private bool FindValidPositionWithRadius (Vector2 pos, int r, ref int x, ref int y) {
		int newX = 0, newY = 0;
		Vector2 result = Vector2.zero;
		bool found = false;

		// Walks the ring's perimeter counterclockwise from (r, 0): up the right side, left along
		// the top, down the left side and right along the bottom, then back to the start. It keeps
		// the valid cell whose centre is nearest pos; for r = 1 that covers the 8 neighbours.
		int dx = r, dy = 0;
		int sx, sy;
		sy = 1;
		sx = 0;

		while (true) {
			int tx = x + dx;
			int ty = y + dy;

			if (CheckPosition (tx, ty)) {
				var newPos = CellPosAt (tx, ty);
				if (!found || (newPos - pos).sqrMagnitude < (result - pos).sqrMagnitude) {
					found = true;
					result = newPos;
					newX = tx;
					newY = ty;
				}
			}

			dx += sx;
			dy += sy;

			if (Mathf.Abs (dx) > r) {
				sx = 0;
				sy = dy < 0 ? 1 : -1;
				dx = Mathf.Clamp (dx, -r, r);
				dy += sy;
			}

			if (Mathf.Abs (dy) > r) {
				sx = dx < 0 ? 1 : -1;
				sy = 0;
				dx += sx;
				dy = Mathf.Clamp (dy, -r, r);
			}

			if(dx == r && dy == 0) {
				break;
			}
		}

		if (found) {
			x = newX;
			y = newY;
		}
		return found;
	}

	/// <summary>
	/// Snaps x and z to the chosen cell's centre and leaves y unchanged, unless PositionToCellFunc
	/// replaces the whole mapping.
	/// </summary>
	public Vector3 PositionToCell(Vector3 pos) {
		if (PositionToCellFunc != null) {
			return PositionToCellFunc (pos);
		}

		int cx, cy;
		PositionToCell (pos, out cx, out cy);
		var csz = CellSize;
		pos.x = (cx + 0.5f) * csz.x + LbBorder.x;
		pos.z = (cy + 0.5f) * csz.y + LbBorder.y;
		return pos;
	}

	public bool CheckPosition(int x, int y) {
		if (x < 0 || y < 0 || x >= NumCols || y >= NumRows) {
			return false;
		}

		if (PositionFunc == null) {
			return true;
		}
		return PositionFunc (x, y);
	}
}
