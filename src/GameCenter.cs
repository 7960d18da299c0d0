/*
 * Lazily creates a single persistent game object that holds this component, and Init wires in an
 * Android implementation and an achievement tracker. Game modes map to leaderboard ids for showing
 * boards and reporting scores. OnGameOver reports the score and passes the result to the
 * achievements, which are saved when the component is disabled.
 */
using UnityEngine;

public class GameCenter : GameCenterBase {
	private static GameCenter instance = null;

	private GameCenterAchievements achievements = null;

	public static GameCenter Instance {
		get {
			// The object is created on first access; CreateInstance sets instance before Init
			// runs.
			return instance ?? CreateInstance();
		}
	}

	static GameCenter() {
		appStoreAppId = 0;
		appStoreUrl = "https://itunes.apple.com/app/id" + appStoreAppId;
		playStoreUrl = "https://play.google.com/store/apps/details?id=com.example.pageflipper2";

	}

	private static readonly string prefsName = "DisableAutoGameCenterConnect";


	private static GameCenter CreateInstance() {
		var go = new GameObject();
		go.name = "GameCenter";
		instance = go.AddComponent<GameCenter>();
		instance.Init();

		// Kept across scene loads so the single instance lives for the whole run.
		Object.DontDestroyOnLoad(go);
		return instance;
	}

	private void Init() {
		achievements = new GameCenterAchievements();

		impl = new GameCenterAndroid(this);
	}

	private void OnDisable() {
		achievements.Save();
	}

	#region Event Handling

	#region Common
	public void OnCommunityBtn() {
		
	}
	public void OnConnectionStatusChanged() {
	}

	public void CheckInit() {
	}
	#endregion

	#region Leaderboard
	private string LeaderboardIdOf(GameMode gameMode) {
		// Any other mode yields an empty id.
		string id = string.Empty;
		switch (gameMode) {
		case GameMode.EasyMode:
			id = GameCenterIds.Name(GameCenterId.leaderboard_best_score_easy);
			break;
		case GameMode.NormalMode:
			id = GameCenterIds.Name(GameCenterId.leaderboard_best_score_normal);
			break;
		case GameMode.HardMode:
			id = GameCenterIds.Name(GameCenterId.leaderboard_best_score_hard);
			break;
		}
		return id;
	}

	public void ShowLeaderboardUI(GameMode gameMode) {
		ShowLeaderboardUI(LeaderboardIdOf(gameMode));
	}

	public void ReportScore (long score, GameMode gameMode) {
		ReportScore(score, LeaderboardIdOf(gameMode));
	}
	#endregion

	#endregion

	public void OnGameOver(GameResult result) {

		ReportScore(result.Score, result.gameMode);
		achievements.OnGameOver(result);
	}

	public void UpdateAchievements() {
		achievements.Update();
	}
}
