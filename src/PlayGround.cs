using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The play field under the front page: the player's cell, the items on the ground and the player
/// position marks. Ground positions are in this object's local space, with the page's y as z; the
/// player, the item factory and the marks sit under it.
/// </summary>
public class PlayGround : MonoBehaviour {
	public ItemFactory itemFactory;
	public PlayerPositionMarks positionMarks;
	public PlayGroundListener listener;

	// A new item shows up after this many seconds; the player eats items within eatDistance,
	// scaled by the object scale.
	const float itemAppearDelay = 0.3f;
	const float eatDistance = 0.5f;

	static PlayGround instance;
	List<ItemControl> items = new List<ItemControl> ();

	int prevHoleX;
	int prevHoleY;

	public static PlayGround Instance {
		get { return instance; }
	}

	void Awake () {
		instance = this;
	}

	void Start () {
		PageManager.Instance.onCreatePage += OnCreatePage;
	}

	void OnDestroy () {
		instance = null;
	}

	void Update () {
		// Items are eaten only while the pages move: not before the game starts, while paused or
		// after game over.
		if (!PageManager.Instance.Paused) {
			EatItemsNearToPlayer ();
		}
	}

	public void OnStartGame () {
		HideHighlightPosition ();
		// Pages stay frozen from the scene's Start until a run begins.
		PageManager.Instance.Paused = false;
	}

	void OnCreatePage (PageControl pc) {
		positionMarks.UpdateMarks (pc.PageSetup);
	}

	public static Vector3 CellPosAt (int x, int y) {
		return GroundPos (PageManager.Instance.FirstPage.PageSetup.CellPosAt (x, y));
	}

	static Vector3 GroundPos (Vector2 p) {
		return new Vector3 (p.x, 0, p.y);
	}

	#region player
	public void MovePlayerTo (Vector3 pos, bool instant) {
		var page = PageManager.Instance.FirstPage;
		pos.y = 0;
		if (page != null) {
			pos = page.PageSetup.PositionToCell (pos);
		}
		listener.MovePlayerTo (pos, instant);
	}

	public void HighlightPosition (Color color) {
		positionMarks.HighlightPosition (color);
	}

	public void HideHighlightPosition () {
		positionMarks.HideHighlightPosition ();
	}
	#endregion

	#region items
	public ItemControl CreateItem (Vector3 pos, ItemType itemType) {
		var item = itemFactory.CreateItem (pos, itemType);
		if (item != null) {
			item.StartAppear (itemAppearDelay);
			items.Add (item);
		}
		return item;
	}

	/// <summary>
	/// Eaten items are already disappearing; the others disappear now. Both go back to the factory.
	/// </summary>
	public void DestroyItems () {
		foreach (var item in items) {
			if (!item.IsEaten) {
				item.StartDisappear ();
			}
		}
		items.Clear ();
	}

	public int CountItems (System.Predicate<ItemControl> match) {
		return items.FindAll (match).Count;
	}

	public void ForEachItems (System.Action<ItemControl> action) {
		items.ForEach (action);
	}

	public ItemControl FindItemNearTo (Vector3 pos, float dist) {
		foreach (var item in items) {
			if (!item.IsEaten && (item.transform.localPosition - pos).magnitude < dist) {
				return item;
			}
		}
		return null;
	}

	public void EatItemsNearToPlayer () {
		var playerPos = listener.PlayerPosition;
		float reach = eatDistance * listener.GetObjectScale ();

		for (int i = 0; i < items.Count; i++) {
			var item = items [i];
			if (item.IsAppeared && !item.IsEaten && (item.transform.localPosition - playerPos).magnitude < reach) {
				// Marked eaten first, so the listener no longer counts it among the items left.
				item.OnEatItem ();
				listener.OnEatItem (item);
			}
		}
	}

	public Vector3 GetItemGenPosition (PageSetup ps) {
		bool found;
		return GetItemGenPosition (ps, out found);
	}

	/// <summary>
	/// A random allowed cell with no item, other than the player's. When there is none, found is
	/// false and a cell that has an item is given, so ArcadeMode.CreateItem refuses it.
	/// </summary>
	public Vector3 GetItemGenPosition (PageSetup ps, out bool found) {
		int px, py;
		ps.PositionToCell (listener.PlayerPosition, out px, out py);

		var cells = new List<Vector3> ();
		var freeCells = new List<Vector3> ();
		for (int y = 0; y < ps.NumRows; y++) {
			for (int x = 0; x < ps.NumCols; x++) {
				if (!ps.CheckPosition (x, y) || (x == px && y == py)) {
					continue;
				}
				var pos = GroundPos (ps.CellPosAt (x, y));
				cells.Add (pos);
				if (FindItemNearTo (pos, 0.3f) == null) {
					freeCells.Add (pos);
				}
			}
		}

		found = freeCells.Count > 0;
		if (found) {
			cells = freeCells;
		}
		return cells.Count > 0 ? cells [Random.Range (0, cells.Count)] : listener.PlayerPosition;
	}
	#endregion

	#region holes
	public void SetPrevHolePos (int x, int y) {
		prevHoleX = x;
		prevHoleY = y;
	}

	public void GetRandomHolePos (PageSetup ps, out int x, out int y) {
		GetRandomHolePos (ps, -1, out x, out y);
	}

	public void GetRandomHolePosY (PageSetup ps, int x, out int y) {
		GetRandomHolePos (ps, x, out x, out y);
	}

	/// <summary>
	/// A random allowed cell, in column col unless col is negative, other than the previous hole;
	/// the previous hole stays when there is no other. The result becomes the previous hole.
	/// </summary>
	void GetRandomHolePos (PageSetup ps, int col, out int x, out int y) {
		var cells = new List<int> ();
		for (int cy = 0; cy < ps.NumRows; cy++) {
			for (int cx = 0; cx < ps.NumCols; cx++) {
				if ((col < 0 || cx == col) && ps.CheckPosition (cx, cy) && (cx != prevHoleX || cy != prevHoleY)) {
					cells.Add (cy * ps.NumCols + cx);
				}
			}
		}

		x = col < 0 ? prevHoleX : col;
		y = prevHoleY;
		if (cells.Count > 0) {
			int c = cells [Random.Range (0, cells.Count)];
			x = c % ps.NumCols;
			y = c / ps.NumCols;
		}
		SetPrevHolePos (x, y);
	}
	#endregion
}
