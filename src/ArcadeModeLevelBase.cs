/*
 * Shared base for difficulty levels. It holds the grid size, shows cell boxes up to page 50 and
 * player marks up to page 75, shortens the page interval as pages go on, and offers coin helpers
 * for the levels' CreateItems.
 */
using UnityEngine;

internal abstract class ArcadeModeLevelBase : ArcadeModeLevel {
	public readonly int numCols;
	public readonly int numRows;
	public abstract void CreateItems(ArcadeMode mode, PageControl pc, int nextPageNum);
	public abstract ItemType RandomItem(int nextPageNum);
	public float objectScale = 1f;
	
	public ArcadeModeLevelBase(int numCols, int numRows) {
		this.numCols = numCols;
		this.numRows = numRows;
	}
	
	public float ObjectScale {
		get {
			return objectScale;
		}
	}

	public virtual void DoPageSetup(int pageNum, ref PageSetup ps) {
		ps.NumCols = numCols;
		ps.NumRows = numRows;
		ps.ShowCellBox = pageNum <= 50;
		ps.ShowPlayerPositions = pageNum <= 75;
	}
	
	public virtual float GetPageInterval(int pageNum) {
		float interval = 2;

		if(pageNum == 1) {
		} else if(pageNum <= 6) {
		} else if(pageNum <= 16) {
			interval = 1.9f;
		} else if(pageNum <= 26) {
			interval = 1.9f;
		} else if(pageNum <= 36) {
			interval = 1.8f;
		} else if(pageNum <= 50) {
			interval = 1.8f;
		} else if(pageNum <= 75) {
			interval = 1.7f;
		} else {
			interval = 1.6f;
		}

		if(pageNum >= 15) {
			// pagesFrom15 is a float, so the divisions are not truncated. Example, page 19:
			// interval 1.9, cycleStep 4 and lateSteps 0 give 1.9 * 0.92^4 ≈ 1.36. Page 100:
			// interval 1.6, lateSteps (8.5 - 6) / 2 = 1.25 and cycleStep 5 give ≈ 0.95.
			float pagesFrom15 = Mathf.Max(pageNum - 15, 0);
			float lateSteps = Mathf.Max(pagesFrom15 / 10 - 6, 0) / 2;
			float cycleStep = Mathf.Max(pagesFrom15 % 10, 0);
			interval *= Mathf.Pow(0.92f, cycleStep + lateSteps);

			float minMul = 1;
			if(pageNum > 75) {
				minMul = Mathf.Max(1f - lateSteps / 10f, 0.6f);
			}
			// The floor is 1 up to page 75, then shrinks with lateSteps but never below 0.6. Page
			// 24 would fall to about 0.9 and is held at 1, and page 100 stays at 0.95, above its
			// floor of 0.875.
			interval = Mathf.Max(minMul, interval);
		}

		return interval;
	}

	protected void CreateCoins(ArcadeMode mode, PageSetup ps, int count, int maxGoldCoinCount, float goldProb) {
		int goldCount = CreateItems(mode, ps, ItemType.GoldCoin, maxGoldCoinCount, goldProb);
		// Silver makes up whatever gold did not: count 5 with 2 gold placed gives 3 silver.
		CreateItems(mode, ps, ItemType.SilverCoin, count - goldCount);
	}

	/// <summary>
	/// Returns how many placements were attempted, including ones CreateItem turned down for being
	/// near another item.
	/// </summary>
	protected int CreateItems(ArcadeMode mode, PageSetup ps, ItemType itemType, int count, float prob=1.0f) {
		int ret = 0;
		
		for(int i=0; i<count; i++) {
			if(prob >= 1 || Random.Range(0, 1.0f) < prob) {
				mode.CreateItem(mode.GetItemGenPosition(ps), itemType);
				ret++;
			}
		}

		return ret;
	}
	
	protected void CreateItemsForFirstPage(ArcadeMode mode, PageControl pc) {
		PageSetup ps = pc.PageSetup;
		
		if(GameData.Instance.PlayCount == 0) {
			mode.CreateItem(pc.GetPassPosition(), ItemType.SilverCoin);
			CreateItems(mode, ps, ItemType.SilverCoin, numCols-1);
		} else {
			int cx, cy;
			ps.PositionToCell(pc.GetPassPosition(), out cx, out cy);
			
			for(int i=0; i<numCols; i++) {
				mode.CreateItem(mode.CellPosition(ps, i, cy), ItemType.SilverCoin);
			}
		}
	}
}
