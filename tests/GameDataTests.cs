/*
 * Checks what GameData keeps in the player prefs: owned characters as a string of 0/1 marks, coins
 * with a floor of zero, the current character, best scores and play counts per mode, and the login
 * and audio flags. Each test changes the data, then calls Restart, so the values must come back
 * from the prefs file.
 */
using UnityEngine;
using Xunit;

public class GameDataTests : GameTest
{
	[Fact]
	public void OwnedCharactersAreOneMarkPerIndexAndTheFirstIsAlwaysOwned()
	{
		var data = GameData.Instance;
		Assert.True(data.HasCharacter(0));
		Assert.False(data.HasCharacter(5));
		data.SetHasCharacter(5, true);
		// One mark per index up to the highest owned one: owning index 5 gives six characters,
		// with only the last one set.
		Assert.Equal("000001", PlayerPrefs.GetString("newMyCharList"));
		data.SetHasCharacter(2, true);
		data.SetHasCharacter(5, false);
		// Clearing index 5 still leaves a six-character string, now marking only index 2.
		Assert.Equal("001000", PlayerPrefs.GetString("newMyCharList"));
		// Clearing index 0 is ignored, and so are the out-of-range indexes -1 and 1001.
		data.SetHasCharacter(0, false);
		data.SetHasCharacter(-1, true);
		data.SetHasCharacter(1001, true);
		Assert.True(data.HasCharacter(0));
		Assert.False(data.HasCharacter(1001));
		// The count is two, for indexes 0 and 2.
		Assert.Equal(2, data.GetNumCharactersOwn());
		// Owning characters past the 30 that exist does not count.
		data.SetHasCharacter(40, true);
		Assert.Equal(2, data.GetNumCharactersOwn());

		Restart();
		// Index 40 is still kept as a mark after the restart, even though it does not count.
		Assert.True(GameData.Instance.HasCharacter(2) && GameData.Instance.HasCharacter(40));
		Assert.False(GameData.Instance.HasCharacter(5));
	}

	[Fact]
	public void CoinsNeverGoBelowZeroAndAreKept()
	{
		var data = GameData.Instance;
		Assert.Equal(0, data.CoinCount);
		data.CoinCount += 4000;
		// 4000 minus the gacha price leaves 1000, so the price is 3000.
		data.CoinCount -= data.GachaPrice;
		Assert.Equal(1000, data.CoinCount);
		data.CoinCount -= 5000;
		// Spending more than the balance clamps the coins at zero.
		Assert.Equal(0, data.CoinCount);
		data.CoinCount = 1234;
		data.CurrentCharacter = -3;
		// A negative character index is stored as 0.
		Assert.Equal(0, data.CurrentCharacter);
		Restart();
		Assert.Equal(1234, GameData.Instance.CoinCount);
	}

	[Fact]
	public void BestScoresAndPlayCountsArePerModeAndKept()
	{
		var data = GameData.Instance;
		data.OnGameOver(new GameResult { gameMode = GameMode.EasyMode, Score = 500 });
		// After the first Easy game the best is 500 and the previous best is 0. A lower second
		// score keeps the best at 500, and the previous best becomes 500.
		Assert.Equal((500, 0), (data.lastGameResult.BestScore, data.lastGameResult.PrevBestScore));
		data.OnGameOver(new GameResult { gameMode = GameMode.EasyMode, Score = 300 });
		Assert.Equal((500, 500), (data.lastGameResult.BestScore, data.lastGameResult.PrevBestScore));
		Assert.Equal(300, data.lastGameResult.Result.Score);
		data.OnGameOver(new GameResult { gameMode = GameMode.HardMode, Score = 100 });
		// Each mode has its own best, and a mode that was never played gives 0.
		Assert.Equal((500, 100, 0), (data.BestScore(GameMode.EasyMode), data.BestScore(GameMode.HardMode), data.BestScore(GameMode.NormalMode)));

		data.AddPlayCount(GameMode.EasyMode);
		data.AddPlayCount(GameMode.EasyMode);
		data.AddPlayCount(GameMode.HardMode);
		data.AutoLoginFlag = true;
		data.AudioEnabled = false;
		Restart();
		data = GameData.Instance;
		Assert.Equal(500, data.BestScore(GameMode.EasyMode));
		// The total play count is the sum over the modes: 2 + 1 + 0 = 3.
		Assert.Equal((3, 2, 1, 0), (data.PlayCount, data.PlayCountOf(GameMode.EasyMode), data.PlayCountOf(GameMode.HardMode), data.PlayCountOf(GameMode.NormalMode)));
		Assert.True(data.AutoLoginFlag);
		Assert.False(data.AudioEnabled);
	}
}
