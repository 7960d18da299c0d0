/*
 * Checks the achievement goals loaded for each game mode and how finished games move them: running
 * totals against single-game bests, claiming rewards, the count of completed achievements, and the
 * owned-characters goal. GameOver passes a result to GameData.Instance.OnGameOver, and the
 * assertions read the effects back through GameData.Achievements, using Info to find one
 * achievement in a mode's list.
 */
using GameDataStructures;
using Xunit;

public class AchievementsTests : GameTest
{
	/// <summary>
	/// This is a linear scan of the mode's list that gives null when the mode lacks the
	/// achievement, so a wrong lookup fails later as a NullReferenceException.
	/// </summary>
	static AchievementInfo Info(GameMode m, Achievement a)
	{
		var mgr = GameData.Achievements;
		for (int i = 0; i < mgr.GetListSize(m); i++)
			if (mgr.GetByIndex(m, i).achievement == a) return mgr.GetByIndex(m, i);
		return null;
	}

	/// <summary>
	/// NumPages defaults to 0, so score-only games add nothing to the page totals.
	/// </summary>
	static void GameOver(GameMode m, int score, int pages = 0)
	{
		GameData.Instance.OnGameOver(new GameResult { gameMode = m, Score = score, NumPages = pages });
	}

	[Fact]
	public void EachModeHasItsGoalsFromTheShippedConfig()
	{
		var mgr = GameData.Achievements;
		// Ten per playable mode; owning characters counts once, outside the modes.
		Assert.Equal(10, mgr.GetListSize(GameMode.EasyMode));
		Assert.Equal(10, mgr.GetListSize(GameMode.HardMode));
		Assert.Equal(1, mgr.GetListSize(GameMode.None));
		Assert.Equal(5, mgr.GetNumGoals(GameMode.None));
		// There are 39 goals across NormalMode's achievements, written as 9 * 4 + 3.
		Assert.Equal(9 * 4 + 3, mgr.GetNumGoals(GameMode.NormalMode));
		Assert.Equal(10000, Info(GameMode.EasyMode, Achievement.AccScore).GetGoal());
		Assert.Equal(3000, Info(GameMode.HardMode, Achievement.AccScore).GetGoal());
		Assert.Equal(150, Info(GameMode.NormalMode, Achievement.PagesForAGame).GetReward().coin);
		// Index 10 is one past the ten entries, and it gives null rather than throwing.
		Assert.Null(mgr.GetByIndex(GameMode.EasyMode, 10));
	}

	[Fact]
	public void TotalsPassSeveralGoalsAtOnceAndSingleGameBestsOneAtATime()
	{
		var mgr = GameData.Achievements;
		// One 60000 game passes both the 10000 and the 50000 accumulated-score goals, and the
		// single-game best completes once, which makes 3 rewards and 3 completions in EasyMode
		// only.
		GameOver(GameMode.EasyMode, 60000);
		var acc = Info(GameMode.EasyMode, Achievement.AccScore);
		var best = Info(GameMode.EasyMode, Achievement.ScoreForAGame);
		Assert.Equal((2, 2), (acc.GetNumCompleted(), acc.GetNumRewards()));
		Assert.Equal((1, 1), (best.GetNumCompleted(), best.GetNumRewards()));
		Assert.Equal(3, mgr.GetNumRewards(GameMode.EasyMode));
		Assert.Equal(0, mgr.GetNumRewards(GameMode.NormalMode));
		Assert.Equal(3, mgr.GetNumCompletedAchievements(GameMode.EasyMode));
		// The progress text is the value over the current goal, each formatted with N0 group
		// separators in the current culture.
		Assert.Equal(string.Format("{0:N0}/{1:N0}", 60000, 10000), acc.GetProgress());

		// Claiming moves to the next goal and its reward; a single-game best starts over.
		Assert.Equal(100, acc.GetReward().coin);
		acc.SetRewarded();
		Assert.Equal((50000, 300), (acc.GetGoal(), acc.GetReward().coin));
		acc.SetRewarded();
		Assert.False(acc.HasReward);
		// This claim is made with no reward pending; afterwards the goal is 200000, still above
		// the 60000 total.
		acc.SetRewarded();
		Assert.Equal(200000, acc.GetGoal());
		best.SetRewarded();
		// Claiming a single-game best resets its value to 0 and moves it to the 3000 goal.
		Assert.Equal((0, 3000), (best.GetValue(), best.GetGoal()));
		Assert.Equal(0, mgr.GetNumRewards(GameMode.EasyMode));

		// A smaller game leaves the best alone; totals add up; a zero changes nothing.
		GameOver(GameMode.EasyMode, 2000);
		GameOver(GameMode.EasyMode, 0);
		// The total is 62000 = 60000 + 2000 + 0, and the best stays 2000 because the 0 game does
		// not beat it.
		Assert.Equal((62000, 2000), (acc.GetValue(), best.GetValue()));
		GameOver(GameMode.EasyMode, 5000);
		// The 5000 game beats both the best and the 3000 goal, so one new reward waits.
		Assert.Equal(1, best.GetNumRewards());
		Assert.Equal(5000, best.GetValue());

		// Kept across a restart.
		GameData.Instance.Save();
		// After saving and restarting, the total is 67000 = 62000 + 5000, the goal is still
		// 200000, and the unclaimed best reward is still pending.
		Restart();
		acc = Info(GameMode.EasyMode, Achievement.AccScore);
		Assert.Equal((67000, 200000), (acc.GetValue(), acc.GetGoal()));
		Assert.Equal(1, GameData.Achievements.GetNumRewards(GameMode.EasyMode));
	}

	[Fact]
	public void CompletedAchievementsAndOwnedCharactersHaveTheirOwnGoalsAndRewards()
	{
		var done = Info(GameMode.EasyMode, Achievement.NumCompletedAchievements);
		// The first reward of the completed count is a character.
		Assert.Equal((0, 2), (done.GetReward().coin, done.GetReward().characterId));
		Assert.Equal(4, Info(GameMode.HardMode, Achievement.NumCompletedAchievements).GetReward().characterId);
		// Two score goals, the best score, the page total and the best pages make five.
		GameOver(GameMode.EasyMode, 60000, 120);
		Assert.Equal(5, GameData.Achievements.GetNumCompletedAchievements(GameMode.EasyMode));
		// Five completions reach the first goal of the completed-count achievement, so its own
		// reward is added (six rewards) and it counts itself as the sixth completion.
		Assert.True(done.HasReward);
		Assert.Equal(6, GameData.Achievements.GetNumRewards(GameMode.EasyMode));
		Assert.Equal(6, GameData.Achievements.GetNumCompletedAchievements(GameMode.EasyMode));

		var own = Info(GameMode.None, Achievement.NumOwnCharacters);
		Assert.Equal(1, own.GetValue());
		Assert.False(own.HasReward);
		GameData.Instance.SetHasCharacter(3, true);
		GameData.Instance.SetHasCharacter(7, true);
		// Owning characters 3 and 7 on top of the one already owned gives a count of 3, which
		// reaches a goal worth 200 coins; this achievement is listed under GameMode.None.
		Assert.Equal(3, own.GetValue());
		Assert.True(own.HasReward);
		Assert.Equal(200, own.GetReward().coin);
		Assert.Equal(1, GameData.Achievements.GetNumRewards(GameMode.None));
	}
}
