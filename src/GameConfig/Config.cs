/*
 * Holds the game's achievement tables as loaded from JSON and answers per-mode questions about
 * them: how many goals an achievement has, each goal's threshold and each goal's reward. Config
 * picks a table from the game mode and the achievement. The table maps the achievement to its pair
 * of goal and reward lists, and AchievementInfo does the bounds-checked lookup on that pair. The
 * DataName keys tie each public field to a JSON field when the object is filled, so renaming a key
 * stops that list from loading. Out-of-range indexes and achievements a table does not know yield
 * zero goals, a zero goal and a default reward rather than an exception.
 */
using UnityEngine;
using System.Collections.Generic;
using Analytics;
using JsonIO;
using System;

namespace GameConfig
{
	/// <summary>
	/// Pairs one achievement's goal thresholds with the coin rewards at the same positions, holding
	/// the same list references the table fields point to.
	/// </summary>
	struct AchievementInfo
	{
		public List<int> goals;
		public List<int> rewards;

		public int NumGoals
		{
			get
			{
				// A goal only counts when both lists exist and there is a reward at the same
				// index, so 5 goals with 4 rewards give 4 usable goals; a default AchievementInfo
				// has null lists and reports 0.
				if(goals == null || rewards == null)
					return 0;

				return Mathf.Min(goals.Count, rewards.Count);
			}
		}

		public int Goal(int index)
		{
			// Indexes outside 0..NumGoals-1 return 0 instead of throwing, and that includes goals
			// past the end of a shorter reward list.
			if (index < 0 || index >= NumGoals)
				return 0;

			return goals[index];
		}

		public GameDataStructures.AchievementReward Reward(int index)
		{
			if (index < 0 || index >= NumGoals)
				return default(GameDataStructures.AchievementReward);

			// Only the coin amount comes from config; every other reward field keeps its default
			// here.
			return new GameDataStructures.AchievementReward
			{
				coin = rewards[index],
			};
		}
	}

	[DataSerializable]
	public class AchievementInfos : IAchievementInfos
	{
		[DataName("AccScoreGoals")]
		public List<int> AccScoreGoals;
		[DataName("AccScoreRewards")]
		public List<int> AccScoreRewards;
		[DataName("AccPagesGoals")]
		public List<int> AccPagesGoals;
		[DataName("AccPagesRewards")]
		public List<int> AccPagesRewards;
		[DataName("AccCoinGoals")]
		public List<int> AccCoinGoals;
		[DataName("AccCoinRewards")]
		public List<int> AccCoinRewards;
		[DataName("ScoreForAGameGoals")]
		public List<int> ScoreForAGameGoals;
		[DataName("ScoreForAGameRewards")]
		public List<int> ScoreForAGameRewards;
		[DataName("PagesForAGameGoals")]
		public List<int> PagesForAGameGoals;
		[DataName("PagesForAGameRewards")]
		public List<int> PagesForAGameRewards;
		[DataName("CoinsForAGameGoals")]
		public List<int> CoinsForAGameGoals;
		[DataName("CoinsForAGameRewards")]
		public List<int> CoinsForAGameRewards;
		[DataName("AccNumShieldsGoals")]
		public List<int> AccNumShieldsGoals;
		[DataName("AccNumShieldsRewards")]
		public List<int> AccNumShieldsRewards;
		[DataName("AccNumStarItemsGoals")]
		public List<int> AccNumStarItemsGoals;
		[DataName("AccNumStarItemsRewards")]
		public List<int> AccNumStarItemsRewards;
		[DataName("AccNumMagnetsGoals")]
		public List<int> AccNumMagnetsGoals;
		[DataName("AccNumMagnetsRewards")]
		public List<int> AccNumMagnetsRewards;
        [DataName("NumCompletedAchievementsGoals")]
        public List<int> NumCompletedAchievementsGoals;
        [DataName("NumCompletedAchievementsRewards")]
        public List<int> NumCompletedAchievementsRewards;

		/// <summary>
		/// Builds a fresh view over the two lists for the requested achievement. Achievements not
		/// listed here get a default value whose null lists make every query report no goals.
		/// </summary>
		AchievementInfo InfoOf(GameDataStructures.Achievement a)
		{
			switch (a)
			{
            case GameDataStructures.Achievement.AccScore:
                return new AchievementInfo { goals = AccScoreGoals, rewards = AccScoreRewards };
            case GameDataStructures.Achievement.AccPages:
                return new AchievementInfo { goals = AccPagesGoals, rewards = AccPagesRewards };
            case GameDataStructures.Achievement.AccCoin:
                return new AchievementInfo { goals = AccCoinGoals, rewards = AccCoinRewards };
            case GameDataStructures.Achievement.ScoreForAGame:
                return new AchievementInfo { goals = ScoreForAGameGoals, rewards = ScoreForAGameRewards };
            case GameDataStructures.Achievement.PagesForAGame:
                return new AchievementInfo { goals = PagesForAGameGoals, rewards = PagesForAGameRewards };
            case GameDataStructures.Achievement.CoinsForAGame:
                return new AchievementInfo { goals = CoinsForAGameGoals, rewards = CoinsForAGameRewards };
            case GameDataStructures.Achievement.AccNumShields:
                return new AchievementInfo { goals = AccNumShieldsGoals, rewards = AccNumShieldsRewards };
            case GameDataStructures.Achievement.AccNumStarItems:
                return new AchievementInfo { goals = AccNumStarItemsGoals, rewards = AccNumStarItemsRewards };
            case GameDataStructures.Achievement.AccNumMagnets:
                return new AchievementInfo { goals = AccNumMagnetsGoals, rewards = AccNumMagnetsRewards };
            case GameDataStructures.Achievement.NumCompletedAchievements:
                return new AchievementInfo { goals = NumCompletedAchievementsGoals, rewards = NumCompletedAchievementsRewards };
            default:
				return default(AchievementInfo);
			}
		}

		public int NumGoals(GameDataStructures.Achievement a)
		{
			return InfoOf(a).NumGoals;
		}

		public int Goal(GameDataStructures.Achievement a, int index)
		{
			return InfoOf(a).Goal(index);
		}

		public GameDataStructures.AchievementReward Reward(GameDataStructures.Achievement a, int index)
		{
			return InfoOf(a).Reward(index);
		}
	}

	[DataSerializable]
	public class CommonAchievementInfos : IAchievementInfos
	{
		[DataName("NumOwnCharactersGoals")]
		public List<int> NumOwnCharactersGoals;
		[DataName("NumOwnCharactersRewards")]
		public List<int> NumOwnCharactersRewards;

		/// <summary>
		/// NumOwnCharacters is the only achievement this mode-independent table knows; any other
		/// achievement gets an empty view.
		/// </summary>
		AchievementInfo InfoOf(GameDataStructures.Achievement a)
		{
			switch (a)
			{
			case GameDataStructures.Achievement.NumOwnCharacters:
				return new AchievementInfo{ goals = NumOwnCharactersGoals, rewards = NumOwnCharactersRewards };
            default:
				return default(AchievementInfo);
			}
		}

		public int NumGoals(GameDataStructures.Achievement a)
		{
			return InfoOf(a).NumGoals;
		}

		public int Goal(GameDataStructures.Achievement a, int index)
		{
			return InfoOf(a).Goal(index);
		}

		public GameDataStructures.AchievementReward Reward(GameDataStructures.Achievement a, int index)
		{
			return InfoOf(a).Reward(index);
		}
	}

    [DataSerializable]
    public class Config
    {

        static Action rq;

        /// <summary>
        /// GameConfigLoader sets this to false after a successful parse and writes loadingError
        /// only when loading fails.
        /// </summary>
        public bool isLoading;
        public string loadingError;

        public void FireOnUpdated()
        {
            onUpdated();
        }

        [DataName("achievementInfosCommon")]
        public CommonAchievementInfos achievementInfosCommon;
        [DataName("achievementInfosEasy")]
        public AchievementInfos achievementInfosEasy;
        [DataName("achievementInfosNormal")]
        public AchievementInfos achievementInfosNormal;
        [DataName("achievementInfosHard")]
        public AchievementInfos achievementInfosHard;
        

        /// <summary>
        /// Starts as an empty delegate so FireOnUpdated can invoke it without a null check when
        /// nobody has subscribed.
        /// </summary>
        public event Action onUpdated = delegate { };

		/// <summary>
		/// NumOwnCharacters always comes from the common table, whatever the mode. Other
		/// achievements use the table of the given difficulty. An unknown mode falls back to the
		/// common table, which reports no goals for anything but NumOwnCharacters.
		/// </summary>
		IAchievementInfos GetAchievements(GameMode m, GameDataStructures.Achievement a)
		{
			if (a == GameDataStructures.Achievement.NumOwnCharacters)
				return achievementInfosCommon;

			switch (m)
			{
			case GameMode.EasyMode:
				return achievementInfosEasy;
			case GameMode.NormalMode:
				return achievementInfosNormal;
			case GameMode.HardMode:
				return achievementInfosHard;
			default:
				return achievementInfosCommon;
			}
		}

		public int GetNumAchievementGoals(GameMode m, GameDataStructures.Achievement a)
		{
			return GetAchievements(m, a).NumGoals(a);
		}

		public int GetAchievementGoal(GameMode m, GameDataStructures.Achievement a, int index)
		{
			return GetAchievements(m, a).Goal(a, index);
		}

		public GameDataStructures.AchievementReward GetAchievementReward(GameMode m, GameDataStructures.Achievement a, int index)
		{
			// The first goal of NumCompletedAchievements replaces the configured coin reward with
			// a character and no coins: ids 2, 3 and 4 for easy, normal and hard. For any other
			// mode the switch matches nothing and the table reward is used.
			if (a == GameDataStructures.Achievement.NumCompletedAchievements && index == 0)
			{
				// 영웅 전리품 보상 
				switch (m)
				{
				case GameMode.EasyMode:
					return new GameDataStructures.AchievementReward { coin = 0, characterId = 2 };
				case GameMode.NormalMode:
					return new GameDataStructures.AchievementReward { coin = 0, characterId = 3 };
				case GameMode.HardMode:
					return new GameDataStructures.AchievementReward { coin = 0, characterId = 4 };
				}
			}

			// Later goals of NumCompletedAchievements, and all other achievements, use the
			// configured coin reward; for example index 1 returns rewards[1] from the mode's list.
			return GetAchievements(m, a).Reward(a, index);
		}
	}
}
