/*
 * Holds one Achievement for each AchievementType in a single shared instance and keeps the sum of
 * their levels. Each achievement raises the shared AchievementsChanged event when it changes. The
 * listener added in the constructor then recomputes TotalLevel. ReloadData and ResetData walk
 * every achievement before refreshing the total.
 */
using System;
using UnityEngine.Events;

/// <summary>
/// Singleton
/// </summary>
public class Achievements
{
    private static Achievements instance = new Achievements();
    public static Achievements Instance
    {
        get { return instance; }
    }

    private long totalLevel;

    /// <summary>
    /// Slots are indexed by the enum's integer value, so every AchievementType must map to an index
    /// below the member count.
    /// </summary>
    private Achievement[] achievementArray = new Achievement[Enum.GetValues(typeof(AchievementType)).Length];
    private UnityEvent achievementsChanged = new UnityEvent();

    public Achievements()
    {
        foreach(AchievementType achievement in Enum.GetValues(typeof(AchievementType)))
        {
            achievementArray[(int)achievement] = new Achievement(achievement);
        }

        AchievementsChanged.AddListener(() => RefreshTotalLevel());
    }

    public UnityEvent AchievementsChanged
    {
        get { return achievementsChanged; }
    }

    public Achievement this[AchievementType type]
    {
        get { return achievementArray[(int)type]; }
    }

    public long TotalLevel
    {
        get { return totalLevel; }
    }
    private void RefreshTotalLevel()
    {
        long newTotalLevel = 0;
        foreach(Achievement achievement in achievementArray)
        {
            newTotalLevel += achievement.Level;
        }

        // Re-raising AchievementsChanged re-enters this method through the constructor's listener.
        // That second pass finds the same total and stops, so the recursion ends after one level.
        if(totalLevel != newTotalLevel)
        {
            totalLevel = newTotalLevel;
            AchievementsChanged.Invoke();
        }
    }

    public void ReloadData()
    {
        foreach (AchievementType achievement in Enum.GetValues(typeof(AchievementType)))
        {
            achievementArray[(int)achievement].ReloadData();
        }
        RefreshTotalLevel();
    }

    public void ResetData()
    {
        foreach (AchievementType achievement in Enum.GetValues(typeof(AchievementType)))
        {
            achievementArray[(int)achievement].ResetData();
        }
        ReloadData();

        // Each achievement's reset and reload has already raised this event several times; this
        // final raise follows the total refresh.
        AchievementsChanged.Invoke();
    }
}
