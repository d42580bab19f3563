/*
 * Submits five achievement levels as named leaderboard stats, only on a Kongregate build that runs
 * in the web player or WebGL.
 */
using UnityEngine;

public class KongregateScore
{
    public void Submit()
    {
        InternalSubmit("Money Rank", Achievements.Instance[AchievementType.Money].Level);
        InternalSubmit("Metal Rank", Achievements.Instance[AchievementType.Metal].Level);
        InternalSubmit("Enchantment Rank", Achievements.Instance[AchievementType.Enchantment].Level);
        InternalSubmit("Sell Rank", Achievements.Instance[AchievementType.ItemSold].Level);
        InternalSubmit("Business Level Rank", Achievements.Instance[AchievementType.BusinessLevel].Level);
    }

    private void InternalSubmit(string statName, int value)
    {
        // Levels of zero or below are skipped, so only achievements with progress are reported.
        if (value > 0 && Utility.Singleton<Control>.Instance.buildType == BuildType.Kongregate)
        {
            if (Application.isWebPlayer || Application.platform == RuntimePlatform.WebGLPlayer)
            {
                Kongregate.SubmitStat(statName, value);
            }
        }
    }
}
