/*
 * Gives each achievement's goal count, and each goal and its reward by index.
 */
using GameDataStructures;

namespace GameConfig
{
    public interface IAchievementInfos
    {
        int NumGoals(Achievement a);
        int Goal(Achievement a, int index);
        AchievementReward Reward(Achievement a, int index);
    }
}
