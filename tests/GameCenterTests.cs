/*
 * Checks that an Easy game scoring 12000 after login reports the Easy single-game achievement and
 * leaves the Hard one unreported.
 */
using GooglePlayGames;
using Xunit;

public class GameCenterTests : GameTest
{
	[Fact]
	public void AGameCompletesOnlyItsOwnModesSingleGameAchievements()
	{
		GameCenter.Instance.Login();
		GameCenter.Instance.OnGameOver(new GameResult { gameMode = GameMode.EasyMode, Score = 12000 });
		Assert.Contains(GPGSIds.achievement_point_at_one_game__beginner_easy_mode, PlayGamesPlatform.Progress.Keys);
		Assert.DoesNotContain(GPGSIds.achievement_point_at_one_game__beginner_hard_mode, PlayGamesPlatform.Progress.Keys);
	}
}
