/*
 * Checks CharacterInfo's bonus arithmetic and the ability lines it builds from its fields. It uses
 * hand-made characters first, then the thirty shipped ones from GameResources with English
 * translations loaded.
 */
using UnityEngine;
using Xunit;

public class CharacterInfoTests : GameTest
{
	[Fact]
	public void BonusesAtGameOverAndForItemTime()
	{
		var bonus = new CharacterInfo.BonusInfo { scorePercent = 10, score = 50, coinPercent = 7, coin = 3 };
		// Whole numbers, rounded down.
		Assert.Equal(123 + 50, bonus.BonusScoreForGameOver(1234));
		Assert.Equal(6 + 3, bonus.BonusCoinForGameOver(99));
		// Extra item time is the percent of the base, so 25% of 8 s is 2 s; a character with no
		// percent adds 0.
		Assert.Equal(2f, new CharacterInfo { bonusItemTimePercent = 25 }.BonusItemTimeFor(ItemType.MagnetItem, 8f));
		Assert.Equal(0f, new CharacterInfo().BonusItemTimeFor(ItemType.StarItem, 8f));
	}

	[Fact]
	public void AbilityTextsAreTranslatedOneALine()
	{
		Translations.Instance.LoadData(SystemLanguage.English);
		// An itemCount of -1 reads as filling the page, while 1 (below) reads as extra coins
		// appearing; lines come in a fixed order: item generation, per-item coins then score, item
		// time, then the start effect.
		var all = new CharacterInfo { itemGen = { itemType = ItemType.SilverCoin, itemCount = -1 }, bonusItemTimePercent = 10, itemEffectOnStart = ItemType.ShieldItem };
		all.bonusPerItem = new CharacterInfo.BonusInfo { itemType = ItemType.Page, coin = 1, score = 1 };
		Assert.Equal("Now and then, fills the page with silver coins\nBonus coins for each page\nBonus score for each page\n"
			+ "Items last 10% longer\nStarts with a shield", all.AbilitiesString);

		var extra = new CharacterInfo { itemGen = { itemType = ItemType.SilverCoin, itemCount = 1 } };
		// For ItemType.GameOver the percents become end-of-game lines, coins before score.
		extra.bonusPerItem = new CharacterInfo.BonusInfo { itemType = ItemType.GameOver, coinPercent = 15, scorePercent = 20 };
		Assert.Equal("Extra silver coins appear\n15% more coins at the end of a game\n20% more score at the end of a game", extra.AbilitiesString);
		// A bonus of nothing says nothing.
		var none = new CharacterInfo();
		none.bonusPerItem = new CharacterInfo.BonusInfo { itemType = ItemType.SilverCoin };
		Assert.Equal("", none.AbilitiesString);

		// The shipped characters: a name and, but for two plain ones, translated abilities.
		var res = GameResources.Instance;
		Assert.Equal(30, res.NumCharacters);
		for (int i = 0; i < res.NumCharacters; i++) {
			var c = res.GetCharacterInfo(i);
			Assert.DoesNotContain("synetro/", c.name);
			string text = c.AbilitiesString;
			Assert.Equal(i == 1 || i == 3, text == "");
			Assert.DoesNotContain("Ability", text);
			Assert.DoesNotContain(":", text);
		}
		Assert.Equal("5% more score at the end of a game", res.GetCharacterInfo(4).AbilitiesString);
		Assert.Equal("Extra gold coins appear", res.GetCharacterInfo(19).AbilitiesString);
		// Index 30 is one past the last character and gives the shared CharacterInfo.None object
		// itself.
		Assert.Same(CharacterInfo.None, res.GetCharacterInfo(30));
	}
}
