/*
 * Runs arcade play: SetGameMode picks the difficulty level that GetObjectScale, GetPageSetup and
 * CreateItems rely on, so it must run first. Each CreateItems call clears the playground and
 * restocks the first page from three sources in this order: the character's timed generator, an
 * occasional random item, and the level.
 */
using UnityEngine;

/// <summary>
/// Timer for the character's item generator. ArcadeMode holds it as a mutable field, so its method
/// calls change that field in place.
/// </summary>
internal struct CharInfoForPlay {
	CharacterInfo charInfo;
	float itemGenTime;

	void ResetItemGenTime() {
		// The next wait is the base period plus a random extra between zero and timePeriodVar.
		itemGenTime = charInfo.itemGen.timePeriod + Random.Range(0, charInfo.itemGen.timePeriodVar);
	}

	public void BeginPlay(CharacterInfo charInfo) {
		this.charInfo = charInfo;
		ResetItemGenTime();
	}

	public void UpdatePlay(float deltaTime) {
		// Stops counting once the timer is at or below zero, and CreateItems resets it.
		if (itemGenTime > 0) {
			itemGenTime -= deltaTime;
		}
	}

	public void CreateItems(ArcadeMode mode, PageControl pc, int nextPageNum) {
		// Runs only when the timer has expired and an item type is set, and the timer restarts
		// before any item is made.
		if(itemGenTime <= 0 && charInfo.itemGen.itemType != ItemType.None) {
			ResetItemGenTime();

			// A negative count fills every cell instead of placing a fixed number.
			if(charInfo.itemGen.itemCount < 0) {
				mode.FillItems(charInfo.itemGen.itemType);
			} else {
				var ps = pc.PageSetup;

				for(int i=0; i<charInfo.itemGen.itemCount; i++) {
					bool found;
					var pos = PlayGround.Instance.GetItemGenPosition(ps, out found);
					// No free spot is left, so fewer than itemCount items may appear.
					if(!found)
						break;

					mode.CreateItem(pos, charInfo.itemGen.itemType);
				}
			}
		}
	}
}

public class ArcadeMode : GameModeLogic {
	int lastItemGenPage = 0;

	ArcadeModeLevel level;

	CharInfoForPlay charInfoForPlay = new CharInfoForPlay();

	public override float GetObjectScale() {
		return level.ObjectScale;
	}
	
	public override void SetGameMode(GameMode gameMode) {
		switch(gameMode) {
		case GameMode.EasyMode:
			level = new ArcadeModeLevelEasy();
			break;
		case GameMode.NormalMode:
			level = new ArcadeModeLevelNormal();
			break;
		case GameMode.HardMode:
			level = new ArcadeModeLevelHard();
			break;
		default:
			level = new ArcadeModeLevelEasy();
			break;
		}
	}

	public override void BeginPlay(CharacterInfo charInfo) {
		base.BeginPlay(charInfo);
		charInfoForPlay.BeginPlay(charInfo);
		lastItemGenPage = 0;
		CreateItems(1);
	}
	
	public override void UpdatePlay(float deltaTime) {
		base.UpdatePlay(deltaTime);
		charInfoForPlay.UpdatePlay(deltaTime);
	}
	
	public override PageSetup GetPageSetup(int pageNum) {
		var ps = new PageSetup();
		ps.ResetToDefault();
		ps.NumCols = 3;
		ps.NumRows = 3;
		ps.LbBorder = new Vector2(0, 0);
		ps.RtBorder = new Vector2(0, 0);
		ps.PositionFunc = null;

		level.DoPageSetup(pageNum, ref ps);

		ps.CreationInterval = GetPageCreationInterval(pageNum);

		// Page 1 puts the hole in the last column, row 1, using the column count the level set
		// just above, and records it as the previous hole. Pages 2 to 5 use the left or right edge
		// column at even odds.
		if(pageNum == 1) {
			ps.holex = ps.NumCols - 1;
			ps.holey = 1;

			PlayGround.Instance.SetPrevHolePos(ps.holex, ps.holey);
		} else if(pageNum <= 5) {
			ps.holex = Random.Range(0, 2) == 0 ? 0 : ps.NumCols - 1;
			PlayGround.Instance.GetRandomHolePosY(ps, ps.holex, out ps.holey);
		} else {
			PlayGround.Instance.GetRandomHolePos(ps, out ps.holex, out ps.holey);
		}

		return ps;
	}

	protected virtual float GetPageCreationInterval(int pageNum) {
		return level.GetPageInterval(pageNum);
	}

	public ItemControl CreateItem(Vector3 pos, ItemType itemType = ItemType.SilverCoin) {
		itemType = gameLogic.BeforeCreateItem(itemType);

		// Refuses to place an item within 0.3 of an existing one and returns null. The game logic
		// may change the type before this check.
		var nearItem = PlayGround.Instance.FindItemNearTo(pos, 0.3f);
		if(nearItem != null) {
			return null;
		}

		return PlayGround.Instance.CreateItem(pos, itemType);
	}

	public Vector3 GetItemGenPosition(PageSetup pageSetup) {
		return PlayGround.Instance.GetItemGenPosition(pageSetup);
	}

	public Vector3 CellPosition(PageSetup pageSetup, int x, int y) {
		Vector2 p = pageSetup.CellPosAt(x, y);
		return new Vector3(p.x, 0, p.y);
	}

	public override void CreateItems(int nextPageNum) {
		var page1 = PageManager.Instance.FirstPage;
		if(page1 == null) {
			Debug.Log("CreateItems no pages!");
			return;
		}

		PlayGround.Instance.DestroyItems();

		charInfoForPlay.CreateItems(this, page1, nextPageNum);
		PageSetup ps = page1.PageSetup;

		if(IsItemGenTime(nextPageNum)) {
			lastItemGenPage = nextPageNum;
			CreateRandomItem(ps, nextPageNum);
		}
		
		level.CreateItems(this, page1, nextPageNum);
	}

	private bool IsItemGenTime(int nextPageNum) {
		// Never before page 5, and always once 9 pages have passed since the last one; otherwise
		// there is a 1 in 6 chance. Example: last at 0 and page 9 gives 9 >= 9, so true.
		if(nextPageNum < 5) {
			return false;
		} else if(nextPageNum - lastItemGenPage >= 9) {
			return true;
		} else {
			if(Random.Range(0, 6) == 0) {
				return true;
			}
		}

		return false;
	}

	protected void CreateRandomItem(PageSetup pageSetup, int nextPageNum) {
		bool foundPos;
		var itemPos = PlayGround.Instance.GetItemGenPosition(pageSetup, out foundPos);
		
		if(!foundPos)
			return;

		CreateItem(itemPos, level.RandomItem(nextPageNum));
	}

	public void FillItems(PageSetup pageSetup, ItemType itemType) {
		var playerPos = gameLogic.PlayerPosition;
		
		pageSetup.ForeachCells(delegate(Vector2 pos) {
			var p2 = new Vector3(pos.x, 0, pos.y);
			
			// Skips the cell the player stands on, within 0.3.
			if((playerPos - p2).magnitude > 0.3f) {
				CreateItem(p2, itemType);
			}
		});
	}

	public override void FillItems(ItemType itemType) {
		var page1 = PageManager.Instance.FirstPage;
		if(page1 == null) {
			return;
		}
		
		PlayGround.Instance.DestroyItems();

		PageSetup ps = page1.PageSetup;
		FillItems(ps, itemType);
	}
}
