/*
 * Sends gameplay analytics to Google Analytics through the GoogleAnalyticsV3 component. Every
 * report method and event handler first returns when running in the editor or when the player
 * opted out in Control's options, and Awake disables the analytics object in the same case. Start
 * subscribes to money achievement level-ups, premium shop purchases, ascension skill increases and
 * ascensions. Update sends a batch of periodic events every five minutes of real time. Play times
 * are computed as differences between Control's GeneralInfo time fields.
 */
using UnityEngine;
using Utility;
using UnityEngine.Events;

public class GAPeriodicReport : Singleton<GAPeriodicReport>
{
    public GoogleAnalyticsV3 googleAnalytics;

    /// <summary>
    /// Starts at zero, so the first periodic batch goes out once 300 seconds of real time have
    /// passed since startup.
    /// </summary>
    float lastReportTime = 0f;

    public void ReportException(string exceptionId, bool isFatal)
    {
        if (Application.isEditor || Control.Instance.data.Options.GAOptOut)
        {
            return;
        }

        googleAnalytics.LogException(exceptionId, isFatal);
    }

    public void PremiumBuy(string gemAmount)
    {
        if (Application.isEditor || Control.Instance.data.Options.GAOptOut)
        {
            return;
        }

        // Time played since first play, sent as the event value alongside the money achievement
        // rank.
        long time = Control.Instance.data.GeneralInfo.Time - Control.Instance.data.GeneralInfo.TimeOfFirstPlay;
        string achievLevel = "Money Achiev. " + Achievements.Instance[AchievementType.Money].Level;
        googleAnalytics.LogEvent("Premium Buy", gemAmount, achievLevel, time);
    }

    public void GameRated(string answer)
    {
        if (Application.isEditor || Control.Instance.data.Options.GAOptOut)
            return;

        long time = Control.Instance.data.GeneralInfo.Time - Control.Instance.data.GeneralInfo.TimeOfFirstPlay;

        googleAnalytics.LogEvent("Rating", answer, answer, time);
    }

    void Awake()
    {
        // The opt-out is read only once here, but the per-call checks elsewhere still stop reports
        // if the setting changes later.
        if (Application.isEditor || Control.Instance.data.Options.GAOptOut)
        {
            googleAnalytics.gameObject.SetActive(false);
            return;
        }

        googleAnalytics.bundleVersion = Application.version;
    }

    void Start()
    {
        Achievements.Instance[AchievementType.Money].AchievementLeveledUp.AddListener(
            () => { OnAchievementEarned(); }
        );

        Model.PremiumShop.PremiumShopOption.PremiumShopBought.AddListener(
            (int id) => { OnPremiumShopBought(id); }
        );

        AscensionSkill.AscensionSkillIncreased.AddListener(
            (workerType, skillType) => { OnAscensionSkillIncreased(workerType, skillType); }
        );

        Ascension.Instance.PlayerAscended.AddListener(
            () => { OnPlayerAscended(); }
        );
    }

    void OnAchievementEarned()
    {
        // Timing is sent only when the first play time is set and the time elapsed since then is
        // positive, so an unset or zero interval is not logged.
        if (!Application.isEditor
            && !Control.Instance.data.Options.GAOptOut
            && Control.Instance.data.GeneralInfo.TimeOfFirstPlay > 0
            && Control.Instance.data.GeneralInfo.Time - Control.Instance.data.GeneralInfo.TimeOfFirstPlay > 0)
        {
            long time = Control.Instance.data.GeneralInfo.Time - Control.Instance.data.GeneralInfo.TimeOfFirstPlay;
            string achievLevel = "Rank " + Achievements.Instance[AchievementType.Money].Level;
            googleAnalytics.LogTiming("Money Achievement", time, achievLevel, achievLevel);
        }
    }

    void OnPremiumShopBought(int id)
    {
        if (Application.isEditor || Control.Instance.data.Options.GAOptOut)
        {
            return;
        }

        // The shop option's cost is sent as the transaction revenue, with tax and shipping set to
        // zero.
        long price = Model.PremiumShop.PremiumShopOption.GetCost(id);
        googleAnalytics.LogTransaction(string.Format("Inner Product {0}", id), "Premium Shop", price, 0, 0);
    }

    void OnAscensionSkillIncreased(WorkerType workerType, AscensionSkillType skillType)
    {
        if (Application.isEditor || Control.Instance.data.Options.GAOptOut)
        {
            return;
        }

        googleAnalytics.LogEvent("Ascension Skills", string.Format("{0} {1} Increased", workerType.ToString(), skillType.ToString()), "Skill increased", 1);
    }

    void OnPlayerAscended()
    {
        // An ascension with no earlier ascension time recorded is skipped; otherwise the interval
        // since the last ascension is logged together with the business level rank.
        if (!Application.isEditor && !Control.Instance.data.Options.GAOptOut && Control.Instance.data.GeneralInfo.LastAscensionTime > 0)
        {
            long time = Control.Instance.data.GeneralInfo.Time - Control.Instance.data.GeneralInfo.LastAscensionTime;
            string rank = "Ascension Rank " + Achievements.Instance[AchievementType.BusinessLevel].Level;
            googleAnalytics.LogTiming("Ascension Interval", time, rank, rank);
        }
    }

    void Update()
    {
        if (Application.isEditor || Control.Instance.data.Options.GAOptOut)
        {
            return;
        }

        // realtimeSinceStartup is not affected by Time.timeScale, so the five-minute period is
        // measured in wall time.
        if (Time.realtimeSinceStartup - lastReportTime > 300)
        {
            // CLICK COUNT
            if (ActionButton.sessionClickCount > 0)
            {
                // Periods with clicks report the click count plus a ratio value of 1, and periods
                // without clicks report a ratio of 0, so the ratio events separate clicking
                // periods from idle ones.
                googleAnalytics.LogEvent("Click Count", "Periodic", "Active Clicker Count", ActionButton.sessionClickCount);
                googleAnalytics.LogEvent("Click Count", "Periodic", "Clicker Ratio", 1);
            }
            else
            {
                googleAnalytics.LogEvent("Click Count", "Periodic", "Clicker Ratio", 0);
            }

            googleAnalytics.LogEvent("Equipment Choice", "Periodic", StaticData.GetItemTypeName(ForgingControl.Instance.SelectionId), 1);
            googleAnalytics.LogEvent("Build Type", "Periodic", Application.platform.ToString(), 1);    
            // Items per second is sent as a timing in thousandths, so 2.5 items per second is
            // logged as 2500.
            googleAnalytics.LogTiming("Item Creation Interval", (long)(EnchantingControl.Instance.ItemPerSecond * 1000), "Item per second", "Item per second");

            lastReportTime = Time.realtimeSinceStartup;
            // Clearing the counter makes each batch count only the clicks since the previous
            // batch.
            ActionButton.sessionClickCount = 0;
        }
    }
}
