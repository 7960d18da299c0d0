using GooglePlayGames;
using UnityEngine;
using Xunit;

public class GameCenterTests : GameTest
{
	static void GameOver(GameMode m, int score, int pages = 0)
	{
		GameCenter.Instance.OnGameOver(new GameResult { gameMode = m, Score = score, NumPages = pages });
	}

	[Fact]
	public void ScoresGoToTheModesBoardAndAchievementsAreReportedOnce()
	{
		var gc = GameCenter.Instance;
		gc.Login();
		Assert.True(gc.IsConnected);
		// Logged in once, it logs in by itself on the next start.
		Assert.True(GameData.Instance.AutoLoginFlag);

		GameOver(GameMode.HardMode, 4000, 60);
		Assert.Equal(4000, PlayGamesPlatform.Scores[GPGSIds.leaderboard_best_score_hard]);
		Assert.Empty(PlayGamesPlatform.Progress);

		GameOver(GameMode.EasyMode, 6000, 50);
		Assert.Equal(6000, PlayGamesPlatform.Scores[GPGSIds.leaderboard_best_score_easy]);
		Assert.Equal(100.0, PlayGamesPlatform.Progress[GPGSIds.achievement_point_at_one_game__beginner_easy_mode]);
		// Pages add up across games: 110 of 100.
		Assert.True(PlayGamesPlatform.Progress.ContainsKey(GPGSIds.achievement_accumulated_page_easy_mode));
		Assert.False(PlayGamesPlatform.Progress.ContainsKey(GPGSIds.achievement_accumulated_page_normal_mode));

		// Completed ones are not reported again, nor after a restart.
		PlayGamesPlatform.Progress.Clear();
		GameOver(GameMode.EasyMode, 7000, 10);
		Assert.Empty(PlayGamesPlatform.Progress);
		Restart();
		PlayGamesPlatform.Instance.SignOut();
		Assert.False(GameCenter.Instance.IsConnected);
		EngineHost.Frame(FrameTime);
		Assert.True(GameCenter.Instance.IsConnected);
		GameOver(GameMode.EasyMode, 7000, 10);
		Assert.Empty(PlayGamesPlatform.Progress);
		GameOver(GameMode.EasyMode, 25000, 10);
		Assert.Contains(GPGSIds.achievement_point_at_one_game__advanced_easy_mode, PlayGamesPlatform.Progress.Keys);

		// Owning five characters completes the first collection goal.
		for (int i = 1; i < 5; i++)
			GameData.Instance.SetHasCharacter(i, true);
		Assert.Contains(GPGSIds.achievement_character_you_own__beginner, PlayGamesPlatform.Progress.Keys);
		Assert.DoesNotContain(GPGSIds.achievement_character_you_own__adcanced, PlayGamesPlatform.Progress.Keys);

		gc = GameCenter.Instance;
		gc.Logout();
		Assert.False(gc.IsConnected);
		GameOver(GameMode.EasyMode, 99999, 1000);
		Assert.Equal(25000, PlayGamesPlatform.Scores[GPGSIds.leaderboard_best_score_easy]);
	}

	[Fact]
	public void AGameCompletesOnlyItsOwnModesSingleGameAchievements()
	{
		GameCenter.Instance.Login();
		GameOver(GameMode.EasyMode, 12000);
		Assert.Contains(GPGSIds.achievement_point_at_one_game__beginner_easy_mode, PlayGamesPlatform.Progress.Keys);
		Assert.DoesNotContain(GPGSIds.achievement_point_at_one_game__beginner_hard_mode, PlayGamesPlatform.Progress.Keys);
	}
}
