/*
 * Tracks one achievement by reading a stored game statistic through a GameStatHelper and deriving
 * from it a level, the two objectives around that level, a progress ratio and display text. The
 * static composite classes hold the formulas and strings for each type. Each is a switch on
 * AchievementType whose default branch covers every type not listed. Each Refresh method
 * recomputes one cached field. Level must be refreshed before the objectives and the description,
 * and both objectives before the progress value, because the later formulas read the earlier
 * results. A change raises AchievementChanged and then the shared Achievements.AchievementsChanged
 * event.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class Achievement
{

    /// <summary>
    /// Cached results of the Refresh methods below, recomputed from the stat rather than set by
    /// callers.
    /// </summary>
    [SerializeField]
    private string name;
    [SerializeField]
    private double progressValue;
    [SerializeField]
    private string progressDescription;
    [SerializeField]
    private int level;
    [SerializeField]
    private string description;
    [SerializeField]
    private double previousObjective;
    [SerializeField]
    private double nextObjective;
    [SerializeField]
    private double statValue;

    /// <summary>
    /// Reads and writes the stored counter for achievementType; setting StatValue goes through it.
    /// </summary>
    private GameStatHelper gameStatHelper;
    private AchievementType achievementType;

    private UnityEvent achievementChanged = new UnityEvent();
    private UnityEvent achievementLeveledUp = new UnityEvent();



    /// <summary>
    /// Runs every Refresh in dependency order. Because level starts at 0, a nonzero computed level
    /// makes RefreshLevel raise AchievementLeveledUp here, before any caller could have added a
    /// listener.
    /// </summary>
    public Achievement(AchievementType achievementType)
    {
        this.gameStatHelper = new GameStatHelper(achievementType);
        this.achievementType = achievementType;

        RefreshName();
        RefreshLevel();
        RefreshDescription();
        RefreshNextObjective();
        RefreshPreviousObjective();
        RefreshProgressDescription();
        RefreshProgressValue();
    }

    public UnityEvent AchievementChanged
    {
        get { return achievementChanged; }
    }

    public UnityEvent AchievementLeveledUp
    {
        get { return achievementLeveledUp; }
    }
    
    public string Name
    {
        get { return name; }
    }
    private void RefreshName()
    {
        name = AchievementNameComposite.GetValue(achievementType);
    }
    
    public double ProgressValue
    {
        get { return progressValue; }
    }
    private void RefreshProgressValue()
    {
        progressValue = AchievementProgressValueComposite.GetValue(achievementType, StatValue, PreviousObjective, NextObjective);
    }
    
    public string ProgressDescription
    {
        get { return progressDescription; }
    }
    private void RefreshProgressDescription()
    {
        progressDescription = AchievementProgressDescriptionComposite.GetValue(achievementType, StatValue, NextObjective);
    }

    public int Level
    {
        get { return level; }
    }
    private void RefreshLevel()
    {
        // The cached level is the comparison point, so the event fires only on a real change,
        // whether the level goes up or down.
        int previousLevel = level;
        level = AchievementLevelComposite.GetValue(achievementType, StatValue);
        if(level != previousLevel)
        {
            AchievementLeveledUp.Invoke();
        }
    }

    public string Description
    {
        get { return description; }
    }
    private void RefreshDescription()
    {
        description = AchievementDescriptionComposite.GetValue(achievementType, Level);
    }

    public double PreviousObjective
    {
        get { return previousObjective; }
    }
    private void RefreshPreviousObjective()
    {
        previousObjective = AchievementObjectiveComposite.GetValue(achievementType, Level);
    }

    public double NextObjective
    {
        get { return nextObjective; }
    }
    /// <summary>
    /// The previous objective is the threshold of the current level and the next objective is that
    /// of Level + 1. For Metal, a stat of 12 gives level 2, so the objectives are 10 and 15.
    /// </summary>
    private void RefreshNextObjective()
    {
        nextObjective = AchievementObjectiveComposite.GetValue(achievementType, Level + 1);
    }

    public double StatValue
    {
        // Reads through the helper, so the value always reflects stored data rather than the
        // statValue field.
        get { return gameStatHelper.StatValue; }
        set
        {
            // An equal value returns early, so repeated writes of the same stat trigger no refresh
            // and no event.
            if (gameStatHelper.StatValue != value)
            {
                gameStatHelper.StatValue = value;

                // Level comes first because the objectives and description read it, and the
                // objectives come before RefreshProgressValue because it divides by their
                // difference.
                RefreshLevel();
                RefreshNextObjective();
                RefreshPreviousObjective();
                RefreshProgressValue();
                RefreshProgressDescription();
                RefreshDescription();

                // The achievement's own event comes first; the global one then drives Achievements
                // to recompute its total level.
                AchievementChanged.Invoke();
                Achievements.Instance.AchievementsChanged.Invoke();
            }
        }
    }

    /// <summary>
    /// Recomputes every cached value from the current stored stat and raises both events even when
    /// nothing changed.
    /// </summary>
    public void ReloadData()
    {
        RefreshName();
        RefreshLevel();
        RefreshDescription();
        RefreshNextObjective();
        RefreshPreviousObjective();
        RefreshProgressDescription();
        RefreshProgressValue();

        AchievementChanged.Invoke();
        Achievements.Instance.AchievementsChanged.Invoke();
    }

    public void ResetData()
    {
        // Writes through the helper directly instead of through StatValue, so the equality check
        // is skipped and ReloadData does the recomputation. For the default type the helper
        // ignores the write, so the ascension level stays.
        gameStatHelper.StatValue = 0;

        ReloadData();

        // ReloadData has already raised both events; this raises AchievementChanged a second time.
        AchievementChanged.Invoke();
    }
}

public static class AchievementDescriptionComposite
{
    /// <summary>
    /// Only the ItemSold text uses the level, as an index into StaticData's selling names.
    /// </summary>
    public static string GetValue(AchievementType type, int Level)
    {
        switch(type)
        {
            case (AchievementType.Money) :
                return "Earn money by selling items (Cummulative)";
            case (AchievementType.Metal) :
                return "Mine the best possible ore";
            case (AchievementType.Enchantment) :
                return "Enchant an equipment with the best enchantment";
            case (AchievementType.ItemSold) :
                return "Sell items with a Critical Hit at " + StaticData.GetSellingName(Level) + " (or higher)";
            default :
                return "Ascend and increase your Business Level";
        }
    }
}

public static class AchievementLevelComposite
{
    public static int GetValue(AchievementType type, double statValue)
    {
        switch(type)
        {
            case(AchievementType.Money) :
                // Guards log10 of zero; any stat below 1000 stays at level 0.
                if (statValue == 0)
                {
                    return 0;
                }
                else
                {
                    // Example: a stat of 5000 gives log10 of about 3.70, which truncates to 3,
                    // minus 2 gives level 1. Level 1 starts at 1000 and level 2 at 10000.
                    return Math.Max(0, (int)(Math.Log10(statValue)) - 2);
                }
            case(AchievementType.Metal) :
                return (int)(statValue / 5);
            case(AchievementType.Enchantment) :
                return (int)(statValue / 5);
            case(AchievementType.ItemSold) :
                return (int)(statValue/1000);
            default :
                // floor(log4(stat * 4)) equals 1 + floor(log4 stat), so a stat of 1 gives level 1,
                // 4 gives level 2 and 16 gives level 3. Zero is handled apart because the log of 0
                // is negative infinity.
                return (statValue == 0) ? 0 : (int)(Math.Log(statValue*4, 4));
        }
    }
}

public static class AchievementNameComposite
{
    public static string GetValue(AchievementType type)
    {
        switch(type)
        {
            case(AchievementType.Money) :
                return "Total Money";
            case(AchievementType.Metal) :
                return "Best Metal";
            case(AchievementType.Enchantment) :
                return "Best Enchantment";
            case(AchievementType.ItemSold) :
                return "Expensive Critical";
            default :
                return "Business Legacy";
        }
    }
}

public static class AchievementObjectiveComposite
{
    public static double GetValue(AchievementType type, int level)
    {
        // Negative levels are clamped to 0. Each branch inverts the matching level formula: for
        // Money, level L needs 10^(L+2), so level 1 starts at 1000 and level 2 at 10000.
        if (level < 0) { level = 0; }
        switch(type)
        {
            case(AchievementType.Money) :
                return Math.Pow(10, level + 2);
            case(AchievementType.Metal) :
                return (level) * 5;
            case(AchievementType.Enchantment) :
                return (level) * 5;
            case(AchievementType.ItemSold) :
                return (level) * 1000;
            default :
                // Level L starts at 4^(L-1), which matches the default level formula: level 1
                // starts at 1 and level 2 at 4. Level 0 starts at 0.
                return (level == 0) ? 0 : Math.Pow(4, level - 1);
        }
    }
}

public static class AchievementProgressDescriptionComposite
{
    public static string GetValue(AchievementType type, double statValue, double nextObjective)
    {
        switch(type)
        {
            case(AchievementType.Money) :
                return string.Format("$ {0:0} / $ {1:0}", NiceNumber.Print(statValue), NiceNumber.Print(nextObjective));
            case(AchievementType.Metal) :
                // Metal and Enchantment truncate the stat and the objective to int and use them as
                // lookups into the StaticData name tables.
                return string.Format("{0} / {1}", StaticData.GetMetalName((int)statValue), StaticData.GetMetalName( (int)nextObjective));
            case(AchievementType.Enchantment) :
                return string.Format("{0} / {1}", StaticData.GetEnchantmentName((int)statValue), StaticData.GetEnchantmentName( (int)(nextObjective)));
            case(AchievementType.ItemSold) :
                // ItemSold shows progress within the current block of 1000, so a stat of 2500
                // shows 500 against 1000.
                return string.Format("{0:0} / {1:0}", NiceNumber.Print(statValue % 1000), NiceNumber.Print(1000));
            default :
                return string.Format("{0:0} / {1:0}", NiceNumber.Print(statValue), NiceNumber.Print(nextObjective));
        }
    }
}

public static class AchievementProgressValueComposite
{
    public static double GetValue(AchievementType type, double statValue, double previousObjective, double nextObjective)
    {
        // Every type uses the same formula: the fraction of the way from the previous objective to
        // the next. For Metal at 12 with objectives 10 and 15 this is (12 - 10) / 5 = 0.4. For
        // Money at 5000 it is (5000 - 1000) / 9000, about 0.44.
        return (statValue - previousObjective) / (nextObjective - previousObjective);
    }
}
