/*
 * Builds and holds every achievement record, indexed both by mode-and-achievement pair and as an
 * ordered list per game mode. Init pairs every GameMode with every Achievement and keeps only the
 * pairs CreateInfo accepts, then runs CheckCompleted. CheckCompleted refreshes each record's
 * reached goals and rebuilds the per-mode totals. It runs again after each finished game and
 * before every reward count, so those figures follow the latest values.
 */
using System.Collections.Generic;

public class AchievementsMgr
{
	Dictionary<Pair<GameMode, GameDataStructures.Achievement>, AchievementInfo> infos = new Dictionary<Pair<GameMode, GameDataStructures.Achievement>, AchievementInfo>();
	Dictionary<GameMode, List<AchievementInfo>> listByMode = new Dictionary<GameMode, List<AchievementInfo>>();
	Dictionary<GameMode, int> numCompletedCounts = new Dictionary<GameMode, int>();

	public void Init()
	{
		foreach (GameMode gm in System.Enum.GetValues(typeof(GameMode)))
		{
			List<AchievementInfo> modeInfos = new List<AchievementInfo>();
			foreach (GameDataStructures.Achievement ac in System.Enum.GetValues(typeof(GameDataStructures.Achievement)))
			{
				var pair = Pair.Create(gm, ac);
				AchievementInfo info = CreateInfo(gm, ac);
				if (info != null)
				{
					infos[pair] = info;
					modeInfos.Add(info);
				}
			}
			// Every mode gets a list, even an empty one, so lookups by mode always find an entry
			// after Init.
			listByMode[gm] = modeInfos;
		}

		CheckCompleted();
	}

	AchievementInfo AchievementOf(GameMode m, GameDataStructures.Achievement a)
	{
		var pair = Pair.Create(m, a);
		AchievementInfo retval = null;
		infos.TryGetValue(pair, out retval);
		return retval;
	}

	AchievementInfo CreateInfo(GameMode m, GameDataStructures.Achievement a)
	{
		// Only modes from EasyMode up to Ghost in enum order take the per-game achievements.
		// NumOwnCharacters is created only for GameMode.None.
		bool playMode = (m >= GameMode.EasyMode && m <= GameMode.Ghost);
		switch (a)
		{
		// Paired cases such as AccScore and ScoreForAGame read the same result field. Whether that
		// field is summed over games or kept as a best is decided by IsAccType in AchievementInfo.
		case GameDataStructures.Achievement.AccScore:
			if (playMode)
				return new AchievementInfoFromResult(m, a, r => r.Score);
			break;
		case GameDataStructures.Achievement.AccPages:
			if (playMode)
				return new AchievementInfoFromResult(m, a, r => r.NumPages);
			break;
		case GameDataStructures.Achievement.AccCoin:
			if (playMode)
				return new AchievementInfoFromResult(m, a, r => r.CoinCount);
			break;
		case GameDataStructures.Achievement.ScoreForAGame:
			if (playMode)
				return new AchievementInfoFromResult(m, a, r => r.Score);
			break;
		case GameDataStructures.Achievement.PagesForAGame:
			if (playMode)
				return new AchievementInfoFromResult(m, a, r => r.NumPages);
			break;
		case GameDataStructures.Achievement.CoinsForAGame:
			if (playMode)
				return new AchievementInfoFromResult(m, a, r => r.CoinCount);
			break;
		case GameDataStructures.Achievement.AccNumMagnets:
			if (playMode)
				return new AchievementInfoFromResult(m, a, r => r.ItemCount(ItemType.MagnetItem));
			break;
		case GameDataStructures.Achievement.AccNumStarItems:
			if (playMode)
				return new AchievementInfoFromResult(m, a, r => r.ItemCount(ItemType.StarItem));
			break;
		case GameDataStructures.Achievement.AccNumShields:
			if (playMode)
				return new AchievementInfoFromResult(m, a, r => r.ItemCount(ItemType.ShieldItem));
			break;
		case GameDataStructures.Achievement.NumCompletedAchievements:
			if (playMode)
				return new AchievementInfoFromFunc(m, a, () => GetNumCompletedAchievements(m));
			break;
		case GameDataStructures.Achievement.NumOwnCharacters:
			if (m == GameMode.None)
				return new AchievementInfoFromFunc(m, a, () => GameData.Instance.GetNumCharactersOwn());
			break;
		}

		return null;
	}

	public void SaveData()
	{
		foreach (var pair in this.infos)
		{
			pair.Value.SaveData();
		}
	}

	void CheckCompleted()
	{
		foreach (var pair in this.infos)
		{
			// Every record is updated before the totals below are rebuilt, so a
			// NumCompletedAchievements record reads the totals left by the previous pass.
			pair.Value.UpdateCompletedGoals(OnCompleted);
		}

		foreach (var pair in this.listByMode)
		{
			if (pair.Value != null)
			{
				int c = 0;
				foreach (var ai in pair.Value)
				{
					c += ai.GetNumCompleted();
				}

				// Each total counts reached goals, not achievements: a record with three goals
				// reached adds 3.
				this.numCompletedCounts[pair.Key] = c;
			}
		}
	}

	public int GetNumCompletedAchievements(GameMode m)
	{
		int c = 0;
		// TryGetValue leaves c at 0 for a mode with no entry.
		this.numCompletedCounts.TryGetValue(m, out c);
		return c;
	}

	public int GetNumGoals(GameMode m)
	{
		List<AchievementInfo> list = null;
		this.listByMode.TryGetValue(m, out list);
		if (list != null)
		{
			int c = 0;
			foreach (var ai in list)
			{
				c += ai.NumGoals;
			}
			return c;
		}

		return 0;
	}

	public int GetNumRewards(GameMode m)
	{
		// Running CheckCompleted first makes the count include goals reached since the last game
		// over.
		CheckCompleted();
		List<AchievementInfo> list = null;
		this.listByMode.TryGetValue(m, out list);
		if (list != null)
		{
			int c = 0;
			foreach (var ai in list)
			{
				c += ai.GetNumRewards();
			}
			return c;
		}

		return 0;
	}

	public int GetNumRewards()
	{
		CheckCompleted();
		int c = 0;
		foreach (var pair in this.infos)
		{
			c += pair.Value.GetNumRewards();
		}
		return c;
	}

	public int GetListSize(GameMode m)
	{
		List<AchievementInfo> list = null;
		this.listByMode.TryGetValue(m, out list);
		if (list != null)
		{
			return list.Count;
		}
		return 0;
	}

	public AchievementInfo GetByIndex(GameMode m, int index)
	{
		List<AchievementInfo> list = null;
		this.listByMode.TryGetValue(m, out list);
		// Indexes outside the list return null instead of throwing.
		if (list != null && index >= 0 && index < list.Count)
		{
			return list[index];
		}
		return null;
	}

	public void OnGameOver(GameResult result)
	{
		foreach (var pair in this.infos)
		{
			pair.Value.OnGameOver(result);
		}

		// Completion is checked only after every record has taken the result, so goals met in this
		// game count at once.
		CheckCompleted();
	}

	void OnCompleted(AchievementInfo info, int oldNumCompletedGoals)
	{
	}
}
