/*
 * Forges equipment for the blacksmith from bars of the metal that the selected item uses. Items
 * whose id leaves 4 when divided by 5 get a Mid-skill bonus to both cost and shown value. A
 * finished batch may yield extra items through a random rounding bonus, and critical items carry a
 * different modifier. Unlocking a new item also sets how far mining and smelting may go.
 */
using UnityEngine;
using System;

public class ForgingControl : AbstractWorkerControl {
  // Singleton
  private static ForgingControl instance = new ForgingControl();
  public static ForgingControl Instance {
    get { return instance; }
  }

  private WorkerHelper workerHelper = new WorkerHelper(WorkerType.blacksmith);

  public override int MaxWorkPerSecond {
    get {
      return (int) AscensionSkills.Instance[WorkerType.smelter, AscensionSkillType.Advanced].Power;
    }
  }

  public override string RequirementName {
    get {
      return "bar";
    }
  }

  public override string Name {
    get {
      return "Forge";
    }
  }

  public override string ActionName {
    get {
      return "forging";
    }
  }

  public override double Progress {
    get {
      return Control.Instance.data.BlacksmithInfo.Progression;
    }
    protected set {
      Control.Instance.data.BlacksmithInfo.Progression = value;
    }
  }

  public override int SelectionId {
    get {
      return Control.Instance.data.BlacksmithInfo.SelectionId;
    }
    protected set {
      Control.Instance.data.BlacksmithInfo.SelectionId = value;
      SellingControl.Instance.ResetMoneyPerSecond();
    }
  }

  public override int MaxSelectionId {
    get {
      return Control.Instance.data.BlacksmithInfo.MaxSelectionId;
    }
    protected set {
      Control.Instance.data.BlacksmithInfo.MaxSelectionId = value;
    }
  }

  public override string ProgressMessage {
    get {
      int metalId = StaticData.GetMetalIdFromItemId(SelectionId);
      return IsWorkAvailable() ? string.Empty :
        string.Format("Need {0} {1} bar", StaticData.GetItemRequirement(SelectionId), StaticData.GetMetalName(metalId));
    }
  }

  public override double WorkCost {
    get {
      // Ids 4, 9, 14 and so on also divide the cost by 1 plus the blacksmith Mid power. For
      // example, base 100, reduction 0.2 and Mid 0.5 give 100 × 0.8 / 1.5 ≈ 53.3.
      if (SelectionId % 5 == 4) {
        return StaticData.GetItemWorkCost(SelectionId) * (1 - AscensionSkills.Instance[WorkerType.miner, AscensionSkillType.Advanced].Power) /
          (1 + AscensionSkills.Instance[WorkerType.blacksmith, AscensionSkillType.Mid].Power);
      }
      return StaticData.GetItemWorkCost(SelectionId) * (1 - AscensionSkills.Instance[WorkerType.miner, AscensionSkillType.Advanced].Power);
    }
  }

  public override double ManualPower {
    get { return Upgrades.Instance[WorkerType.blacksmith, UpgradeType.Manual].Power; }
  }

  public override double AutoPower {
    get { return Upgrades.Instance[WorkerType.blacksmith, UpgradeType.Auto].Power; }
  }

  public override string[,] AdditionalInformation {
    get {
      // The same ids show their base value multiplied by 1 plus that Mid power.
      string[,] additionalInformation = new string[1,2] {{"Base value : ",
          string.Format("$ {0}", NiceNumber.Print(SelectionId % 5 == 4 ? StaticData.GetItemValue(SelectionId) * (1 + AscensionSkills.Instance[WorkerType.blacksmith, AscensionSkillType.Mid].Power) : StaticData.GetItemValue(SelectionId)))}};
      return additionalInformation;
    }
  }

  public override long QuantityRequired {
    get { return StaticData.GetItemRequirement(SelectionId); }
  }

  /// <summary>
  /// Setting SelectionId here also restarts the merchant's money-per-second measure.
  /// </summary>
  public override void ResetData() {
    Progress = 0;
    SelectionId = 0;
    MaxSelectionId = 0;
  }

  protected override bool IsWorkAvailable() {
    int metalId = StaticData.GetMetalIdFromItemId(SelectionId);
    // Bars are stored unenchanted (-1) with modifier 0.
    return Inventory.Instance[metalId, ItemType.Ingot, -1, 0] >= QuantityRequired;
  }
  protected override void AddUnit(long amount) {
    int metalId = StaticData.GetMetalIdFromItemId(SelectionId);
    // Only whole batches that the bars can pay for are made. For example, 7 bars at 3 per item cap
    // the amount at 2.
    amount = Math.Min(amount, Inventory.Instance[metalId, ItemType.Ingot, -1, 0] / QuantityRequired);
    long chargedAmount = amount;
    // Bonus items: the amount grows by the smelter Mid power, and the fractional part becomes one
    // more item with that probability. So 2 × 1.25 = 2.5 gives 3 items half the time and 2
    // otherwise.
    double additionalUnits = amount * (1 + AscensionSkills.Instance[WorkerType.smelter, AscensionSkillType.Mid].Power);
    var fractionalPart = additionalUnits - Math.Floor(additionalUnits);
    if (UnityEngine.Random.value < fractionalPart) {
      amount = (long) (additionalUnits + 1);
    } else {
      amount = (long) additionalUnits;
    }

    var criticalHitChance = StaticData.GetCriticalChance(workerHelper.CriticalChanceLevel);
    // Critical modifier is the critical power scaled by 1 plus blacksmith Basic, plus smelter
    // Basic, truncated, then spell 3's power truncated.
    var modifierPower = (int) (StaticData.GetCriticalPower(workerHelper.CriticalPowerLevel)
      * (1 + AscensionSkills.Instance[WorkerType.blacksmith, AscensionSkillType.Basic].Power)
      + AscensionSkills.Instance[WorkerType.smelter, AscensionSkillType.Basic].Power)
      + (int) Spells.Instance.SpellPower(3);
    var modifier = (int) AscensionSkills.Instance[WorkerType.smelter, AscensionSkillType.Basic].Power;
    // Standard items gain the blacksmith Advanced power only while ItemPerSecond is at least 5.
    if (ItemPerSecond >= 5) {
      modifier += (int) AscensionSkills.Instance[WorkerType.blacksmith, AscensionSkillType.Advanced].Power;
    }

    var criticalHits = GetCriticalUnitToAdd(criticalHitChance, amount);
    var standardUnits = amount - criticalHits;
    if (criticalHits >= 1) {
      CriticalHitOccur.Invoke();
    }
    if (standardUnits > 0) {
      Inventory.Instance[SelectionId, ItemType.Equipment, -1, modifier] += standardUnits;
    }
    if (criticalHits > 0) {
      // Critical items take modifierPower in place of the standard modifier, not added to it.
      Inventory.Instance[SelectionId, ItemType.Equipment, -1, modifierPower] += criticalHits;
    }

    // Only the items made before the bonus are charged, so the bonus items cost no bars and the
    // stock stays within what the check at the top allowed.
    Inventory.Instance[metalId, ItemType.Ingot, -1, 0] -= chargedAmount * QuantityRequired;
    UnitAdded.Invoke();
  }

  protected override void UnlockNextSelection() {
    MaxSelectionId = Math.Max(MaxSelectionId, SelectionId + 1);
    // The mining and smelting limits are overwritten with one fifth of the forge limit by integer
    // division, so 9 gives 1 and 10 gives 2.
    Control.Instance.data.MinerInfo.MaxSelectionId = MaxSelectionId / 5;
    Control.Instance.data.SmelterInfo.MaxSelectionId = MaxSelectionId / 5;
  }
}
