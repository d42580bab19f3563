/*
 * Maps each AchievementType to the saved counter it measures, reading and writing the achievement
 * info in Control's data so that an Achievement never touches storage itself.
 */
using Utility;

/// <summary>
/// Useful to avoid hard coded achievements and modifing multiple lines to tunning difficulty
/// </summary>
public class GameStatHelper
{
    private AchievementType achievementType;

    public GameStatHelper(AchievementType achievementType)
    {
        this.achievementType = achievementType;
    }

    public double StatValue
    {
        get
        {
            switch (achievementType)
            {
                case (AchievementType.Money):
                    return Singleton<Control>.Instance.data.AchievementInfo.Money;
                case (AchievementType.Metal):
                    return Singleton<Control>.Instance.data.AchievementInfo.Metal;
                case (AchievementType.Enchantment):
                    return Singleton<Control>.Instance.data.AchievementInfo.Enchantment;
                case (AchievementType.ItemSold):
                    return Singleton<Control>.Instance.data.AchievementInfo.ItemSold;
                default:
                    return Ascension.Instance.Level;
            }
        }
        set
        {
            switch (achievementType)
            {
                case (AchievementType.Money):
                    Singleton<Control>.Instance.data.AchievementInfo.Money = value;
                    break;
                case (AchievementType.Metal):
                    // Metal and Enchantment are stored as int and ItemSold as long, so a
                    // fractional value is truncated: 7.9 is saved as 7.
                    Singleton<Control>.Instance.data.AchievementInfo.Metal = (int)value;
                    break;
                case (AchievementType.Enchantment):
                    Singleton<Control>.Instance.data.AchievementInfo.Enchantment = (int)value;
                    break;
                case (AchievementType.ItemSold):
                    Singleton<Control>.Instance.data.AchievementInfo.ItemSold = (long)value;
                    break;
                // The default type reads the ascension level, which is not written here.
                default:
                    break;
            }
        }
    }
}
