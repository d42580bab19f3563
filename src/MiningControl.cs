/*
 * Mines ore of the selected metal for the miner. Each finished unit adds ore with no input
 * required, critical hits add extra ore and may drop one crystal, and the Metal achievement tracks
 * the highest metal mined. The selection limit is set by ForgingControl, so this worker's own
 * unlock step does nothing.
 */
using System;
using UnityEngine;

public class MiningControl : AbstractWorkerControl {
  // Singleton
  private static MiningControl instance = new MiningControl();
  public static MiningControl Instance {
    get { return instance; }
  }

  private WorkerHelper workerHelper = new WorkerHelper(WorkerType.miner);

  public override int MaxWorkPerSecond {
    get {
      return (int) AscensionSkills.Instance[WorkerType.smelter, AscensionSkillType.Advanced].Power;
    }
  }

  public override string Name {
    get {
      return "Mine";
    }
  }

  public override string ActionName {
    get {
      return "mining";
    }
  }

  public override double Progress {
    get {
      return Control.Instance.data.MinerInfo.Progression;
    }
    protected set {
      Control.Instance.data.MinerInfo.Progression = value;
    }
  }

  public override int SelectionId {
    get {
      return Control.Instance.data.MinerInfo.SelectionId;
    }
    protected set {
      Control.Instance.data.MinerInfo.SelectionId = value;
      SellingControl.Instance.ResetMoneyPerSecond();
    }
  }

  public override int MaxSelectionId {
    get {
      return Control.Instance.data.MinerInfo.MaxSelectionId;
    }
    protected set {
      Control.Instance.data.MinerInfo.MaxSelectionId = value;
    }
  }

  public override double WorkCost {
    get {
      return StaticData.GetOreWorkCost(SelectionId) * (1 - AscensionSkills.Instance[WorkerType.miner, AscensionSkillType.Advanced].Power);
    }
  }

  public override double ManualPower {
    get { return Upgrades.Instance[WorkerType.miner, UpgradeType.Manual].Power; }
  }

  public override double AutoPower {
    get { return Upgrades.Instance[WorkerType.miner, UpgradeType.Auto].Power; }
  }

  public override string[,] AdditionalInformation {
    get {
      // Expected ore per unit is chance × (1 + power) + (1 − chance), matching AddUnit, where a
      // critical unit yields 1 + power. For example, chance 0.1 and power 2 give 1.2, which is
      // then multiplied by units per second capped at MaxWorkPerSecond.
      var averageOrePerSecond = (StaticData.GetCriticalChance(workerHelper.CriticalChanceLevel)
        * (1 + StaticData.GetCriticalPower(workerHelper.CriticalPowerLevel))
        + (1 - StaticData.GetCriticalChance(workerHelper.CriticalChanceLevel)))
        * Math.Min(MaxWorkPerSecond, AutoPower / WorkCost);
      string[,] additionalInformation = new string[1,2] {{"Average ore/s : ",
        string.Format("{0:0.000}", averageOrePerSecond, 2)}};
      return additionalInformation;
    }
  }

  protected override void AddUnit(long amount) {
    double criticalHitChance = StaticData.GetCriticalChance(workerHelper.CriticalChanceLevel);
    int criticalHitPower = StaticData.GetCriticalPower(workerHelper.CriticalPowerLevel);

    // Each critical unit adds power extra ore. For example, 10 units with 2 criticals at power 3
    // add 6, for 16 ore.
    long criticalHitToAdd = GetCriticalUnitToAdd(criticalHitChance, amount) * criticalHitPower;
    if (criticalHitToAdd >= 1) {
      CriticalHitOccur.Invoke();
      // At most one crystal drops per call, with the miner Basic power as its chance, stored with
      // the selection as its modifier.
      if (AscensionSkills.Instance[WorkerType.miner, AscensionSkillType.Basic].Power > UnityEngine.Random.value) {
        Inventory.Instance[SelectionId, ItemType.Crystal, -1, SelectionId] += 1;
      }
    }
    amount += criticalHitToAdd;
    // Ore is keyed as unenchanted (-1) with modifier 0, the same key SmeltingControl reads and
    // spends.
    Inventory.Instance[SelectionId, ItemType.Ore, -1, 0] += amount;

    Achievements.Instance[AchievementType.Metal].StatValue = Math.Max(SelectionId, Achievements.Instance[AchievementType.Metal].StatValue);
    UnitAdded.Invoke();
  }

  protected override void UnlockNextSelection() {
  }
}
