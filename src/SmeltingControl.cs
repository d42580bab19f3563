/*
 * Smelts ore into bars of the same metal for the smelter, paying QuantityRequired ore per bar,
 * while critical hits add extra bars at no ore cost. Ore and bars both use the unenchanted key
 * with modifier 0. The selection limit is set by ForgingControl, so this worker's own unlock step
 * does nothing.
 */
using UnityEngine;
using System;

public class SmeltingControl : AbstractWorkerControl {
  // Singleton
  private static SmeltingControl instance = new SmeltingControl();
  public static SmeltingControl Instance {
    get { return instance; }
  }

  private WorkerHelper workerHelper = new WorkerHelper(WorkerType.smelter);

  public override int MaxWorkPerSecond {
    get {
      return (int) AscensionSkills.Instance[WorkerType.smelter, AscensionSkillType.Advanced].Power;
    }
  }

  public override string RequirementName {
    get {
      return "ore";
    }
  }

  public override string Name {
    get {
      return "Smelt";
    }
  }

  public override string ActionName {
    get {
      return "smelting";
    }
  }

  public override double Progress {
    get {
      return Control.Instance.data.SmelterInfo.Progression;
    }
    protected set {
      Control.Instance.data.SmelterInfo.Progression = value;
    }
  }

  public override int SelectionId {
    get {
      return Control.Instance.data.SmelterInfo.SelectionId;
    }
    protected set {
      Control.Instance.data.SmelterInfo.SelectionId = value;
      // Changing the metal restarts the merchant's money-per-second measure.
      SellingControl.Instance.ResetMoneyPerSecond();
    }
  }

  public override int MaxSelectionId {
    get {
      return Control.Instance.data.SmelterInfo.MaxSelectionId;
    }
    protected set {
      Control.Instance.data.SmelterInfo.MaxSelectionId = value;
    }
  }

  public override string ProgressMessage {
    get {
      return IsWorkAvailable() ? string.Empty :
        string.Format("Need {0} {1} ore", StaticData.GetIngotRequirement(SelectionId), StaticData.GetMetalName(SelectionId));
    }
  }

  public override double WorkCost {
    get {
      return StaticData.GetIngotWorkCost(SelectionId) * (1 - AscensionSkills.Instance[WorkerType.miner, AscensionSkillType.Advanced].Power);
    }
  }

  public override double ManualPower {
    get { return Upgrades.Instance[WorkerType.smelter, UpgradeType.Manual].Power; }
  }

  public override double AutoPower {
    get { return Upgrades.Instance[WorkerType.smelter, UpgradeType.Auto].Power; }
  }

  public override string[,] AdditionalInformation {
    get {
      // Expected bars per unit are chance × (1 + power) + (1 − chance), multiplied by units per
      // second capped at MaxWorkPerSecond. For example, chance 0.2 and power 1 give 1.2.
      var averageIngotPerSecond = (StaticData.GetCriticalChance(workerHelper.CriticalChanceLevel)
        * (1 + StaticData.GetCriticalPower(workerHelper.CriticalPowerLevel))
        + (1 - StaticData.GetCriticalChance(workerHelper.CriticalChanceLevel)))
        * Math.Min(MaxWorkPerSecond, AutoPower / WorkCost);
      string[,] additionalInformation = new string[1,2] {{"Average bar/s : ",
        string.Format("{0:0.000}", averageIngotPerSecond, 2)}};
      return additionalInformation;
    }
  }

  public override long QuantityRequired {
    get { 
      return StaticData.GetIngotRequirement(SelectionId);
    }
  }

  protected override bool IsWorkAvailable() {
    // Work needs enough ore for at least one bar.
    return Inventory.Instance[SelectionId, ItemType.Ore, -1, 0] >= QuantityRequired;
  }

  protected override void AddUnit(long amount) {
    // Only bars the ore can pay for are made. For example, 10 ore at 4 per bar caps the amount at
    // 2 and uses 8 ore.
    amount = Math.Min(amount, Inventory.Instance[SelectionId, ItemType.Ore, -1, 0] / QuantityRequired);

    var criticalHitChance = StaticData.GetCriticalChance(workerHelper.CriticalChanceLevel);
    var criticalHitPower = StaticData.GetCriticalPower(workerHelper.CriticalPowerLevel);

    // Each critical unit adds power extra bars. For example, 5 bars with 1 critical at power 2 add
    // 2, giving 7 bars from 5 batches of ore.
    var criticalHitToAdd = GetCriticalUnitToAdd(criticalHitChance, amount) * criticalHitPower;
    if (criticalHitToAdd >= 1) {
      CriticalHitOccur.Invoke();
    }
    Inventory.Instance[SelectionId, ItemType.Ingot, -1, 0] += (amount + criticalHitToAdd);
    // Only the base amount is charged, so critical bars cost no ore.
    Inventory.Instance[SelectionId, ItemType.Ore, -1, 0] -= amount * QuantityRequired;

    UnitAdded.Invoke();
  }

  protected override void UnlockNextSelection() {
  }
}
