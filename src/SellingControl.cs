/*
 * Sells equipment for the merchant. Each finished unit takes the best enchanted stack and pays its
 * value, or double on a critical hit, into money, the Money achievement and ascension. It also
 * measures money per second over windows of more than five seconds of automatic work. The other
 * workers call ResetMoneyPerSecond when their selection changes so the measure restarts.
 */
using System;
using UnityEngine;

public class SellingControl : AbstractWorkerControl {
  // Singleton
  private static SellingControl instance = new SellingControl();
  public static SellingControl Instance {
    get { return instance; }
  }

  private WorkerHelper workerHelper = new WorkerHelper(WorkerType.merchant);

  public override int MaxWorkPerSecond {
    get {
      return (int) AscensionSkills.Instance[WorkerType.merchant, AscensionSkillType.Mid].Power;
    }
  }

  public override string RequirementName {
    get {
      return "item";
    }
  }

  public override string Name {
    get {
      return "Sell";
    }
  }

  public override string ActionName {
    get {
      return "sell";
    }
  }

  public override double Progress {
    get {
      return Control.Instance.data.MerchantInfo.Progression;
    }
    protected set {
      Control.Instance.data.MerchantInfo.Progression = value;
    }
  }

  public override int SelectionId {
    get {
      return Control.Instance.data.MerchantInfo.SelectionId;
    }
    protected set {
      Control.Instance.data.MerchantInfo.SelectionId = value;
      SelectionChanged.Invoke();
      Instance.ResetMoneyPerSecond();
    }
  }

  public override int MaxSelectionId {
    get {
      return Control.Instance.data.MerchantInfo.MaxSelectionId;
    }
    protected set {
      Control.Instance.data.MerchantInfo.MaxSelectionId = value;
    }
  }

  public override string ProgressMessage {
    get {
      return IsWorkAvailable() ? string.Empty : "Need an item to sell";
    }
  }

  public override double WorkCost {
    get {
      return StaticData.GetSellingWorkCost(SelectionId);
    }
  }

  public override double ManualPower {
    get { return Upgrades.Instance[WorkerType.merchant, UpgradeType.Manual].Power; }
  }

  public override double AutoPower {
    // Automatic power is the upgrade's power multiplied by the merchant Basic skill power.
    get { return Upgrades.Instance[WorkerType.merchant, UpgradeType.Auto].Power * AscensionSkills.Instance[WorkerType.merchant, AscensionSkillType.Basic].Power; }
  }

  public override string[,] AdditionalInformation {
    get {
      return new string[1,2] {{"Value multiplier : ",
        string.Format("{0:0.0}", StaticData.GetSellingValueMultiplier(SelectionId))}};
    }
  }

  public override long QuantityRequired {
    get { return 1; }
  }

  /// <summary>
  /// Seconds of automatic work since the last reset or the last published rate.
  /// </summary>
  private float time;

  private double _money;
  private double money {
    get {
      return _money;
    }
    // Every assignment checks the window; once it passes 5 seconds, the rate is published and a
    // new window starts. For example, 600 earned over 6 s shows $ 100/s.
    set {
      _money = value;
      if (time > 5) {
        moneyPerSecond = string.Format("$ {0}/s", NiceNumber.Print(_money / time));
        _money = 0;
        time = 0;
      }
    }
  }

  private string moneyPerSecond = string.Empty;
  public string MoneyPerSecond {
    get { return moneyPerSecond; }
  }

  /// <summary>
  /// Clears the window but keeps the last published rate text.
  /// </summary>
  public void ResetMoneyPerSecond() {
    _money = 0;
    time = 0;
  }

  protected override bool IsWorkAvailable() {
    return Inventory.Instance.GetBestEnchantedEquipment() != null;
  }

  public override void AutoAction(double timePast) {
    base.AutoAction(timePast);
    time += (float) timePast;
  }

  /// <summary>
  /// Uses the same stack walk as enchanting: up to 100 stacks, with leftover units discarded when
  /// no stack remains.
  /// </summary>
  protected override void AddUnit(long amount) {
    int nbSecurity = 100;
    while (amount > 0 && nbSecurity-- > 0) {
      IItemModel item = Inventory.Instance.GetBestEnchantedEquipment();
      if (item != null) {
        long cpt = Math.Min(amount, item.Quantity);
        SellItem(item, cpt);
        amount -= cpt;
      } else {
        amount = 0;
      }
    }
    UnitAdded.Invoke();
  }

  private void SellItem(IItemModel item, long totalQuantity) {
    var criticalHitChance = StaticData.GetCriticalChance(workerHelper.CriticalChanceLevel);
    var criticalHits = GetCriticalUnitToAdd(criticalHitChance, totalQuantity);
    if (criticalHits >= 1) {
      CriticalHitOccur.Invoke();
    }
    var standardUnits = totalQuantity - criticalHits;
    double standardValue = item.Value;
    double criticalValue = item.Value * 2;

    // The whole quantity leaves the inventory at once, while each part is paid in its own call and
    // floored separately.
    Inventory.Instance[item] -= totalQuantity;
    AddToMoney(standardValue * standardUnits);
    AddToMoney(criticalValue * criticalHits);

    // The ItemSold stat grows only by critical sales, only while the selection is at least its
    // thousands count, and never past the next thousand. For example, stat 2500 and selection 2
    // with 4 criticals give 2504, capped at 3000.
    var currentMilestone = (int) (Achievements.Instance[AchievementType.ItemSold].StatValue / 1000);
    var nextMilestone = (double) currentMilestone * 1000 + 1000;
    if (SelectionId >= currentMilestone && criticalHits > 0) {
      Achievements.Instance[AchievementType.ItemSold].StatValue =
        Math.Min(nextMilestone, Achievements.Instance[AchievementType.ItemSold].StatValue + criticalHits);
    }
  }

  private void AddToMoney(double moreMoney) {
    // to have no money "after decimal point"
    var flooredMoneyToAdd = Math.Floor(moreMoney);
    Control.Instance.data.GeneralInfo.Money += flooredMoneyToAdd;
    Achievements.Instance[AchievementType.Money].StatValue += flooredMoneyToAdd;
    Ascension.Instance.Money += flooredMoneyToAdd;
    // The rate window receives the unfloored amount.
    money += (float) moreMoney;
  }

  protected override void UnlockNextSelection() {
    // The limit stops rising once MaxSelectionId + 1 reaches GetMaxSellingId. With a limit of 5, a
    // MaxSelectionId of 3 can still rise to 4, then stays there.
    if (MaxSelectionId + 1 < StaticData.GetMaxSellingId()) {
      MaxSelectionId = Math.Max(MaxSelectionId, SelectionId + 1);
    }
  }
}
