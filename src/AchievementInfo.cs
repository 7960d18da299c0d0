/*
 * Tracks progress toward a tiered series of goals for one achievement in one game mode, and keeps
 * that progress in PlayerPrefs. A raw value is either summed across games or kept as a per-game
 * best, depending on the achievement type. That value is compared against per-index goals from the
 * game config. curGoal counts claimed goals and completedGoals counts reached goals, so the gap
 * between them is the number of rewards waiting. The result subclass feeds the value from finished
 * games, while the function subclass computes it live on each read.
 */
using UnityEngine;

public abstract class AchievementInfo
{
	public readonly GameMode gameMode;
	public readonly GameDataStructures.Achievement achievement;
	public readonly bool isAccType;
	public readonly int NumGoals;
	public SecureInt value;
	SecureInt curGoal;
	SecureInt completedGoals;

	public AchievementInfo(GameMode gameMode, GameDataStructures.Achievement achievement)
	{
		this.gameMode = gameMode;
		this.achievement = achievement;
		this.isAccType = GameDataStructures.Values.IsAccType(achievement);
		this.NumGoals = GameData.Instance.config.GetNumAchievementGoals(gameMode, achievement);
		this.value = SecureIntMgr.Instance.CreateSecureInt(0);
		this.curGoal = SecureIntMgr.Instance.CreateSecureInt(0);
		this.completedGoals = SecureIntMgr.Instance.CreateSecureInt(0);
		// Keys missing from PlayerPrefs read as 0, so a fresh install starts with no progress at
		// goal index 0.
		this.value.Value = PlayerPrefs.GetInt(this.KeyName + ".Value");
		this.curGoal.Value = PlayerPrefs.GetInt(this.KeyName + ".CurGoal");
		this.completedGoals.Value = PlayerPrefs.GetInt(this.KeyName + ".Completed");
	}

	public void SaveData()
	{
		PlayerPrefs.SetInt(this.KeyName + ".Value", this.value.Value);
		PlayerPrefs.SetInt(this.KeyName + ".CurGoal", this.curGoal.Value);
		PlayerPrefs.SetInt(this.KeyName + ".Completed", this.completedGoals.Value);
	}

	public string KeyName
	{
		get { return "Achievement." + gameMode.ToString() + "." + achievement.ToString(); }
	}

	public void UpdateCompletedGoals(System.Action<AchievementInfo, int> onCompleted)
	{
		GameConfig.Config gc = GameData.Instance.config;
		// Scanning starts at the first unclaimed goal. Accumulating types can pass several goals
		// in one call: with goals 100, 500 and 1000, curGoal 0 and a value of 600, the loop stops
		// at 2. Other types advance at most one goal past curGoal.
		int newCur = Mathf.Max(0, this.curGoal.Value);
		while (newCur < NumGoals)
		{
			if (GetValue() >= gc.GetAchievementGoal(gameMode, achievement, newCur))
			{
				newCur++;
				if (!isAccType)
					break;
			}
			else
			{
				break;
			}
		}

		int oldCompleted = completedGoals.Value;
		// completedGoals changes only in memory here and reaches PlayerPrefs on the next SaveData.
		if (newCur != oldCompleted)
		{
			completedGoals.Value = newCur;
			onCompleted(this, oldCompleted);
		}
	}

	public virtual int GetValue()
	{
		return value.Value;
	}

	public virtual string GetDesc()
	{
		return achievement.ToString();
	}

	public int GetGoal()
	{
		return GameData.Instance.config.GetAchievementGoal(gameMode, achievement, curGoal.Value);
	}

	public GameDataStructures.AchievementReward GetReward()
	{
		return GameData.Instance.config.GetAchievementReward(gameMode, achievement, curGoal.Value);
	}

	public virtual string GetProgress()
	{
		int goal = GetGoal(); 
		if (goal > 0)
			return string.Format("{0:N0}/{1:N0}", GetValue(), goal);
		else
			return string.Format("{0:N0}", GetValue());
	}

	public bool IsCompleted
	{
		get { return GetValue() >= GetGoal(); }
	}

	public int GetNumCompleted()
	{
		return completedGoals.Value;
	}

	public int GetNumRewards()
	{
		return Mathf.Max(0, completedGoals.Value - curGoal.Value);
	}

	public virtual void OnGameOver(GameResult result)
	{
	}

	public bool HasReward
	{
		get { return (curGoal.Value < NumGoals) && IsCompleted; }
	}

	/// <summary>
	/// Non-accumulating values restart from 0 after a claim, so the next goal needs a new game
	/// result rather than the best that met this one.
	/// </summary>
	public void SetRewarded()
	{
		if (HasReward)
		{
			curGoal.Value++;
			if (!isAccType) 
				value.Value = 0;

			SaveData();
		}
	}
}

class AchievementInfoFromResult : AchievementInfo
{
	System.Func<GameResult, int> valfunc;
	public AchievementInfoFromResult(GameMode gameMode, GameDataStructures.Achievement achievement, System.Func<GameResult, int> valfunc)
		: base(gameMode, achievement)
	{
		this.valfunc = valfunc;
	}

	public override void OnGameOver(GameResult result)
	{
		if (gameMode == result.gameMode)
		{
			int v = valfunc(result);
			// A zero result returns early without touching the value or saving.
			if (v == 0)
				return;

			if (isAccType)
				this.value.Value += v;
			else
				this.value.Value = Mathf.Max(this.value.Value, v);

			SaveData();
		}
	}
}

class AchievementInfoFromFunc : AchievementInfo
{
	System.Func<int> valfunc;
	public AchievementInfoFromFunc(GameMode gameMode, GameDataStructures.Achievement achievement, System.Func<int> valfunc)
		: base(gameMode, achievement)
	{
		this.valfunc = valfunc;
	}

	public override int GetValue()
	{
		return valfunc();
	}
}
