using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Item states on a still front page: items are dropped by hand and eaten where the player stands;
/// a flip is handed to the logic directly.
/// </summary>
public class ArcadePlayLogicTests : GameTest
{
	readonly PlayField f;

	public ArcadePlayLogicTests()
	{
		f = PlayField.Create();
		EngineHost.Frame(FrameTime);
	}

	void Start(CharacterInfo ci)
	{
		f.StartGame(ci);
		f.pages.PageSpeed = 0;
		f.ground.DestroyItems();
		f.Tap(0, 0);
		f.score = f.coins = 0;
	}

	ItemControl Drop(ItemType type, int x = 0, int y = 0)
	{
		var item = f.ground.CreateItem(PlayGround.CellPosAt(x, y), type);
		Frames(0.4f);
		return item;
	}

	// A flip of the front page, passed when the player stands on its hole.
	void Flip() { f.logic.OnPageFlipped(f.pages.FirstPage); }

	bool Highlighted()
	{
		return f.ground.positionMarks.GetComponentsInChildren<Renderer>(true).Any(r => r.sharedMaterial.mainTexture == f.highlight);
	}

	[Fact]
	public void AShieldSavesOneMissAndLastsItsTimeWithTheCharacterBonusUntilTheNextFlip()
	{
		Start(new CharacterInfo { bonusItemTimePercent = 100 });
		Drop(ItemType.ShieldItem);
		Assert.Equal(new[] { ItemType.ShieldItem }, f.eaten);
		Assert.True(f.shield);
		Flip();
		Assert.Equal(0, f.failed);
		Assert.False(f.shield);

		// 7 s doubled: still on after 10 s, gone at the first flip after 14 s.
		Drop(ItemType.ShieldItem);
		Frames(10);
		f.TapHole();
		Flip();
		Assert.True(f.shield);
		Frames(4);
		Flip();
		Assert.False(f.shield);
		f.Tap(0, 0);
		Flip();
		Assert.Equal(1, f.failed);
	}

	[Fact]
	public void AMagnetPullsAppearedItemsInUntilTheFlipAfterItsTime()
	{
		Start(new CharacterInfo());
		var coin = Drop(ItemType.SilverCoin, 2, 2);
		var far = coin.transform.localPosition;
		Frames(1);
		Assert.Equal(far, coin.transform.localPosition);

		Drop(ItemType.MagnetItem);
		Assert.True(f.magnet);
		Assert.False(coin.IsEaten);
		Assert.True((coin.transform.localPosition - f.PlayerPosition).magnitude < (far - f.PlayerPosition).magnitude);
		Frames(1);
		Assert.True(coin.IsEaten);
		Assert.Equal(1, f.coins);

		// The magnet's 10 s end at the next flip only.
		Frames(9.5f);
		Assert.True(Drop(ItemType.SilverCoin, 2, 2).transform.localPosition != far);
		Frames(1);
		Flip();
		Assert.False(f.magnet);
		f.ground.DestroyItems();
		coin = Drop(ItemType.SilverCoin, 2, 2);
		Frames(1);
		Assert.Equal(far, coin.transform.localPosition);
	}

	[Fact]
	public void SilverToGoldMakesSilverCoinsGoldForTwoPages()
	{
		Start(new CharacterInfo());
		Assert.Equal(ItemType.SilverCoin, f.logic.BeforeCreateItem(ItemType.SilverCoin));
		Drop(ItemType.SilverToGoldItem);
		f.TapHole();
		Assert.Equal(ItemType.GoldCoin, f.logic.BeforeCreateItem(ItemType.SilverCoin));
		Assert.Equal(ItemType.BigGoldCoin, f.logic.BeforeCreateItem(ItemType.BigGoldCoin));
		// Each flip lays page 2's row of coins by the hole.
		Flip();
		Assert.Equal(3, f.ground.CountItems(i => i.itemType == ItemType.GoldCoin));
		Flip();
		Assert.Equal(3, f.ground.CountItems(i => i.itemType == ItemType.GoldCoin));
		Flip();
		Assert.Equal(3, f.ground.CountItems(i => i.itemType == ItemType.SilverCoin));
		Assert.Equal(ItemType.SilverCoin, f.logic.BeforeCreateItem(ItemType.SilverCoin));
	}

	[Fact]
	public void AStarShowsTheHoleFromAnyCellUntilTheFlipAfterItsTime()
	{
		Start(new CharacterInfo());
		f.Tap(0, 0);
		Assert.False(Highlighted());
		f.TapHole();
		Assert.True(Highlighted());
		f.Tap(0, 0);
		Assert.False(Highlighted());

		Drop(ItemType.StarItem);
		f.Tap(0, 0);
		Assert.True(Highlighted());
		// Its 10 s outlast a flip at 6 s; past them it stays until the next flip.
		Frames(6);
		f.TapHole();
		Flip();
		f.Tap(0, 0);
		Assert.True(Highlighted());
		Frames(5);
		f.Tap(0, 0);
		Assert.True(Highlighted());
		f.TapHole();
		Flip();
		f.Tap(0, 0);
		Assert.False(Highlighted());
	}

	[Fact]
	public void ItemsAndPagesScoreAndPayWithTheCharacterBonus()
	{
		Start(new CharacterInfo());
		Drop(ItemType.SilverCoin);
		Assert.Equal((50, 1), (f.score, f.coins));
		Drop(ItemType.GoldCoin);
		Assert.Equal((150, 6), (f.score, f.coins));
		Drop(ItemType.StarItem);
		Assert.Equal((1150, 6), (f.score, f.coins));
		Assert.Equal(new[] { "fx +1 yellow", "fx +5 red" }, f.events.Where(e => e.StartsWith("fx")));

		var silverFan = new CharacterInfo();
		silverFan.bonusPerItem = new CharacterInfo.BonusInfo { itemType = ItemType.SilverCoin, coin = 4, score = 30 };
		Start(silverFan);
		Drop(ItemType.SilverCoin);
		Assert.Equal((80, 5), (f.score, f.coins));
		Assert.Equal("fx +5 red", f.events.Last());

		var pageFan = new CharacterInfo();
		pageFan.bonusPerItem = new CharacterInfo.BonusInfo { itemType = ItemType.Page, coin = 4, score = 20 };
		Start(pageFan);
		f.TapHole();
		Flip();
		Assert.Equal((120, 4), (f.score, f.coins));

		// 50 more per started ten pages; a missed page gives nothing.
		var scores = new GameScoreLogic();
		scores.BeginLogic(new CharacterInfo());
		var pc = new GameObject("page").AddComponent<PageControl>();
		int before = f.score;
		foreach (int n in new[] { 0, 1, 10, 11, 21 }) {
			pc.PageNum = n;
			scores.OnPageFlipped(f.logic, pc, true);
			scores.OnPageFlipped(f.logic, pc, false);
		}
		Assert.Equal(50 + 100 + 100 + 150 + 200, f.score - before);
	}
}
