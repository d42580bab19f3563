/*
 * Enchants equipment for the enchanter worker. Each finished unit takes the best unenchanted stack
 * in the inventory and moves items to the same item tagged with the current selection, and
 * critical hits also raise their modifier. Progress and selection live in the saved enchanter
 * data, and changing the selection restarts the merchant's money-per-second measure.
 */
using UnityEngine;
using System;

public class EnchantingControl : AbstractWorkerControl {
  // Singleton
  private static EnchantingControl instance = new EnchantingControl();
  public static EnchantingControl Instance {
    get { return instance; }
  }

  /// <summary>
  /// Supplies the enchanter's critical chance and critical power levels.
  /// </summary>
  private WorkerHelper workerHelper = new WorkerHelper(WorkerType.enchanter);

  public override string RequirementName {
    get {
      return "item";
    }
  }

  public override string Name {
    get {
      return "Enchant";
    }
  }

  public override string ActionName {
    get {
      return "enchantment";
    }
  }

  public override double Progress {
    get {
      return Control.Instance.data.EnchanterInfo.Progression;
    }
    protected set {
      Control.Instance.data.EnchanterInfo.Progression = value;
    }
  }

  public override int SelectionId {
    get {
      return Control.Instance.data.EnchanterInfo.SelectionId;
    }
    protected set {
      Control.Instance.data.EnchanterInfo.SelectionId = value;
      SellingControl.Instance.ResetMoneyPerSecond();
    }
  }

  public override int MaxSelectionId {
    get {
      return Control.Instance.data.EnchanterInfo.MaxSelectionId;
    }
    protected set {
      Control.Instance.data.EnchanterInfo.MaxSelectionId = value;
    }
  }

  public override string ProgressMessage {
    get {
      return IsWorkAvailable() ? string.Empty : "Need an item to enchant";
    }
  }

  public override double WorkCost {
    get {
      return StaticData.GetEnchantmentWorkCost(SelectionId);
    }
  }

  public override double ManualPower {
    get { return Upgrades.Instance[WorkerType.enchanter, UpgradeType.Manual].Power; }
  }

  public override double AutoPower {
    get { return Upgrades.Instance[WorkerType.enchanter, UpgradeType.Auto].Power; }
  }

  public override string[,] AdditionalInformation {
    get {
      return new string[1,2] {{"Value multiplier : ",
        string.Format("{0:0.0}", StaticData.GetEnchantmentValueMultiplier(SelectionId, (int) AscensionSkills.Instance[WorkerType.enchanter, AscensionSkillType.Advanced].Power))}};
    }
  }

  public override long QuantityRequired {
    get { return 1; }
  }

  protected override bool IsWorkAvailable() {
    return Inventory.Instance.GetBestUnenchantedEquipment() != null;
  }
  /// <summary>
  /// Works through up to 100 stacks, taking from each at most what is still owed. For example, 5
  /// units against a best stack of 3 enchants 3, then asks again for the next best stack for the
  /// remaining 2. Units still owed when no stack remains are discarded.
  /// </summary>
  protected override void AddUnit(long amount) {
    int nbSecurity = 100;
    while (amount > 0 && nbSecurity-- > 0) {
      IItemModel item = Inventory.Instance.GetBestUnenchantedEquipment();
      if (item != null) {
        long cpt = Math.Min(amount, item.Quantity);
        AddEnchantedItem(item, cpt);
        amount -= cpt;
      } else {
        amount = 0;
      }
    }

    UnitAdded.Invoke();
  }

  private void AddEnchantedItem(IItemModel item, long totalQuantity) {
    var criticalHitChance = StaticData.GetCriticalChance(workerHelper.CriticalChanceLevel);
    // Critical bonus is the critical power scaled by 1 plus the enchanter Basic skill and
    // truncated, plus spell 4's power truncated. For example, power 3 and skill 0.5 give 4 plus
    // the spell.
    var modifierPower = (int) (StaticData.GetCriticalPower(workerHelper.CriticalPowerLevel)
      * (1 + AscensionSkills.Instance[WorkerType.enchanter, AscensionSkillType.Basic].Power))
      + (int) Spells.Instance.SpellPower(4);
    var criticalHits = GetCriticalUnitToAdd(criticalHitChance, totalQuantity);
    if (criticalHits >= 1) {
      CriticalHitOccur.Invoke();
    }
    var standardUnits = totalQuantity - criticalHits;
    if (standardUnits > 0) {
      Inventory.Instance[item] -= standardUnits;
      // Standard units keep their modifier, while the enchantment slot, which is -1 for freshly
      // forged items, becomes the current selection.
      Inventory.Instance[item.ItemId, item.ItemType, SelectionId, item.Modifier] += standardUnits;
    }
    if (criticalHits > 0) {
      Inventory.Instance[item] -= criticalHits;
      Inventory.Instance[item.ItemId, item.ItemType, SelectionId, item.Modifier + modifierPower] += criticalHits;
    }

    // The Enchantment achievement keeps the highest selection ever used.
    Achievements.Instance[AchievementType.Enchantment].StatValue = Math.Max(SelectionId, Achievements.Instance[AchievementType.Enchantment].StatValue);
  }

  protected override void UnlockNextSelection() {
    // Max keeps an earlier, higher unlock from being lowered.
    MaxSelectionId = Math.Max(MaxSelectionId, SelectionId + 1);
  }
}
