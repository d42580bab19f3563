/*
 * Tracks prestige progress from two stored amounts: the current run's Money and the
 * TransferedMoney carried over from earlier ascensions. The committed Level comes only from
 * transferred money. LevelAfterRestart, Progress and MoneyRequired preview what Money plus
 * transferred money would give, and all of them use the same curve, which starts at 10^9.
 * AscensionReset moves the run's money into the transferred total, clears workers, upgrades and
 * inventory, then reloads. Reloading raises AscensionChanged, which AscensionSkills listens to in
 * order to recount skill points.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Utility;

/// <summary>
/// Singleton
/// </summary>
public class Ascension
{
    private static Ascension instance = new Ascension();
    public static Ascension Instance
    {
        get { return instance; }
    }

    private double level = 0;
    private double progress;
    private double moneyRequired;
    private double levelAfterRestart;

    private UnityEvent ascensionChanged = new UnityEvent();
    private UnityEvent morePointAfterAscension = new UnityEvent();
    private UnityEvent playerAscended = new UnityEvent();

    public UnityEvent AscensionChanged
    {
        get { return ascensionChanged; }
    }
    public UnityEvent MorePointAfterAscension
    {
        get { return morePointAfterAscension; }
    }
    public UnityEvent PlayerAscended
    {
        get { return playerAscended; }
    }

    public double Money
    {
        get { return Singleton<Control>.Instance.data.GeneralInfo.AscensionMoney; }
        set
        {
            Singleton<Control>.Instance.data.GeneralInfo.AscensionMoney = value;
            // LevelAfterRestart must be refreshed before progress, because RefreshProgress ends in
            // RefreshMoneyRequired, which reads it.
            RefreshLevelAfterRestart();
            RefreshProgress();
        }
    }
    public double TransferedMoney
    {
        get { return Singleton<Control>.Instance.data.GeneralInfo.AscensionTransferedMoney; }
        private set
        {
            Singleton<Control>.Instance.data.GeneralInfo.AscensionTransferedMoney = value;
            RefreshLevel();
        }
    }

    public double Level
    {
        get { return level; }
    }

    private void RefreshLevel()
    {
        if (TransferedMoney < Math.Pow(10, 9))
        {
            level = 0;
        }
        else
        {
            // The level is floor(1.5^(log2(money / 10^9))). So 10^9 gives 1, 4 * 10^9 gives 2.25
            // and then 2, and 8 * 10^9 gives 3.375 and then 3.
            level = Math.Floor(Math.Pow(1.5, Math.Log(TransferedMoney / Math.Pow(10, 9), 2)));
        }
    }
    public double Progress
    {
        get { return progress; }
    }
    private void RefreshProgress()
    {
        double allMoney = Money + TransferedMoney;
        progress = GetAscensionProgress(allMoney);
        RefreshMoneyRequired();
    }
    public double MoneyRequired
    {
        get { return moneyRequired; }
    }
    private void RefreshMoneyRequired()
    {
        double totalMoney;
        if (LevelAfterRestart + 1 <= 0)
        {
            totalMoney = Math.Pow(10, 9);
        }
        else
        {
            // This inverts the level curve: the total at which the level reaches L + 1 is 10^9 *
            // 2^(log1.5(L + 1)). For L = 2, log1.5 3 is about 2.71 and 2^2.71 is about 6.54, so
            // the target is about 6.54 * 10^9, less the money already held.
            totalMoney = Math.Pow(10, 9) * Math.Pow(2, Math.Log((LevelAfterRestart) + 1, 1.5));
        }
        moneyRequired = (totalMoney) - (TransferedMoney + Money);
    }
    public double LevelAfterRestart
    {
        get
        {
            return levelAfterRestart;
        }
    }
    private void RefreshLevelAfterRestart()
    {
        double previousMoney = Money + TransferedMoney;
        double previousLevel = GetAscensionLevel(previousMoney);

        // 2 * ceil(log2(L + 1)) is the same formula AscensionSkills uses for total skill points.
        // The event therefore fires when the new level would grant more points than the stored
        // one: level 1 gives 2, level 2 gives 4, level 3 still gives 4 and level 4 gives 6.
        int LevelAfterRestartRound = (int)(2 * Math.Ceiling(Math.Log(levelAfterRestart + 1, 2)));
        int GainsInMoneyRound = (int)(2 * Math.Ceiling(Math.Log(previousLevel + 1, 2)));
        if (GainsInMoneyRound > LevelAfterRestartRound)
        {
            levelAfterRestart = previousLevel;
            MorePointAfterAscension.Invoke();
        }
        else
        {
            levelAfterRestart = previousLevel;
        }
    }

    public void AscensionReset()
    {
        // The transferred total grows before Money is zeroed, so the combined amount seen by the
        // Money setter's refreshes does not change.
        TransferedMoney += Money;
        Money = 0;
        Singleton<Control>.Instance.data.GeneralInfo.Money = 0;

        // Each worker's run progress and levels are zeroed through a fresh WorkerHelper for that
        // worker type.
        foreach (WorkerType worker in Enum.GetValues(typeof(WorkerType)))
        {
            WorkerHelper workerHelper = new WorkerHelper(worker);

            workerHelper.Progress = 0;
            workerHelper.SelectionId = 0;
            workerHelper.ManualLevel = 0;
            workerHelper.AutoLevel = 0;
            workerHelper.CriticalChanceLevel = 0;
            workerHelper.CriticalPowerLevel = 0;
        }

        // ReloadData raises AscensionChanged before upgrades are reloaded and the inventory is
        // reset.
        ReloadData();

        Upgrades.Instance.ReloadData();
        Inventory.Instance.Reset();

        PlayerAscended.Invoke();
        Singleton<Control>.Instance.data.GeneralInfo.LastAscensionTime = Singleton<Control>.Instance.data.GeneralInfo.Time;
    }

    public void AscensionFreeReset()
    {
        TransferedMoney += Money;
        // The run's money now counts in the business level, so it must not count a second time.
        Money = 0;
        ReloadData();
    }

    public void ReloadData()
    {
        RefreshLevel();
        RefreshLevelAfterRestart();
        RefreshProgress();

        ascensionChanged.Invoke();
    }

    public void ResetData()
    {
        // Writes the stored fields directly, skipping the property setters, and leaves all
        // recomputation to ReloadData.
        Singleton<Control>.Instance.data.GeneralInfo.AscensionMoney = 0;
        Singleton<Control>.Instance.data.GeneralInfo.AscensionTransferedMoney = 0;
        Singleton<Control>.Instance.data.GeneralInfo.Money = 0;

        ReloadData();

        ascensionChanged.Invoke();
    }

    public static double GetAscensionLevel(double money)
    {
        if(money < Math.Pow(10, 9))
        {
            return 0;
        }
        else
        {
            return Math.Floor(Math.Pow(1.5, Math.Log(money / Math.Pow(10, 9), 2)));
        }
    }
    public static double GetAscensionProgress(double money)
    {
        // Amounts at or below 10^6 show no progress. Above that, progress is the fractional part
        // of the level curve: 2 * 10^9 gives 1.5 and so 0.5, and 5 * 10^8 gives 1 / 1.5, about
        // 0.67.
        if (money <= Math.Pow(10, 6))
        {
            return 0;
        }
        else
        {
            double progress = Math.Pow(1.5d, Math.Log(money / Math.Pow(10, 9), 2));
            return progress - Math.Floor(progress);
        }
    }
}
