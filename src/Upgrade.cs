/*
 * One purchasable upgrade for a worker type and an upgrade type. The level itself lives in the
 * WorkerHelper field chosen by the upgrade type. This class caches the name, the current power,
 * the power after 1, 10 or 100 more levels, the matching descriptions and the total cost of each
 * step. It recomputes all of these whenever Level is set or ReloadData runs. Getters without a
 * suffix pick the 1, 10 or 100 variant from Upgrades.Instance.Multiplier, and ApplyUpgrade spends
 * money and raises Level.
 */
using UnityEngine;
using UnityEngine.Events;

public class Upgrade : IUpgrade {
	private WorkerHelper workerHelper;
	private WorkerType workerType;
	private UpgradeType upgradeType;

	[SerializeField] private string name;
	[SerializeField] private string definition1;
	[SerializeField] private string definition10;
	[SerializeField] private string definition100;
	[SerializeField] private double cost1;
	[SerializeField] private double cost10;
	[SerializeField] private double cost100;
	[SerializeField] private double power;
	[SerializeField] private double nextPower1;
	[SerializeField] private double nextPower10;
	[SerializeField] private double nextPower100;

	private UnityEvent upgradeChanged = new UnityEvent();

	public Upgrade(WorkerType workerType, UpgradeType upgradeType) {
		this.workerType = workerType;
		this.upgradeType = upgradeType;
		// Level is read and written through this helper, so every refresh below sees the saved
		// level.
		workerHelper = new WorkerHelper(workerType);

		RefreshName();
		// Powers must be refreshed before the definitions, which are built from them.
		RefreshPower();
		RefreshNextPower1();
		RefreshNextPower10();
		RefreshNextPower100();
		RefreshDefinition1();
		RefreshDefinition10();
		RefreshDefinition100();
		RefreshCost1();
		RefreshCost10();
		RefreshCost100();
	}

	public UnityEvent UpgradeChanged { get { return upgradeChanged; } }

	public int Level {
		get {
			switch (upgradeType) {
				case UpgradeType.Manual:
					return workerHelper.ManualLevel;
				case UpgradeType.Auto:
					return workerHelper.AutoLevel;
				case UpgradeType.CriticalRate:
					return workerHelper.CriticalChanceLevel;
				case UpgradeType.CriticalPower:
					return workerHelper.CriticalPowerLevel;
				default:
					// An unknown upgrade type stops in the assert and reports level 0.
					Utility.Assert.Break("Upgrade type not supported");
					return 0;
			}
		}
		set {
			switch (upgradeType) {
				case UpgradeType.Manual:
					workerHelper.ManualLevel = value;
					break;
				case UpgradeType.Auto:
					workerHelper.AutoLevel = value;
					break;
				case UpgradeType.CriticalRate:
					workerHelper.CriticalChanceLevel = value;
					break;
				case UpgradeType.CriticalPower:
					workerHelper.CriticalPowerLevel = value;
					break;
				default:
					Utility.Assert.Break("Upgrade type not supported");
					break;
			}

			// Any level change refreshes every cached value before listeners are notified.
			RefreshPower();
			RefreshNextPower1();
			RefreshNextPower10();
			RefreshNextPower100();
			RefreshDefinition1();
			RefreshDefinition10();
			RefreshDefinition100();
			RefreshCost1();
			RefreshCost10();
			RefreshCost100();
			upgradeChanged.Invoke();
		}
	}

	public string Name { get { return name; } }

	private void RefreshName() {
		name = UpgradeNameComposite.GetValue(workerType, upgradeType);
	}

	public string Definition {
		get {
			// Any multiplier other than 10 or 100 falls back to the single-level text.
			if (Upgrades.Instance.Multiplier == 10) {
				return definition10;
			}
			else if (Upgrades.Instance.Multiplier == 100) {
				return definition100;
			}

			return definition1;
		}
	}

	public string Definition1 { get { return definition1; } }

	private void RefreshDefinition1() {
		definition1 = UpgradeDefinitionComposite.GetValue(workerType, upgradeType, power, nextPower1);
	}

	public string Definition10 { get { return definition10; } }

	private void RefreshDefinition10() {
		definition10 = UpgradeDefinitionComposite.GetValue(workerType, upgradeType, power, nextPower10);
	}

	public string Definition100 { get { return definition100; } }

	private void RefreshDefinition100() {
		definition100 = UpgradeDefinitionComposite.GetValue(workerType, upgradeType, power, nextPower100);
	}

	public double Cost {
		get {
			if (Upgrades.Instance.Multiplier == 10) {
				return cost10;
			}
			else if (Upgrades.Instance.Multiplier == 100) {
				return cost100;
			}

			return cost1;
		}
	}

	public double Cost1 { get { return cost1; } }

	private void RefreshCost1() {
		cost1 = UpgradeCostComposite.GetValue(workerType, upgradeType, Level);
	}

	public double Cost10 { get { return cost10; } }

	private void RefreshCost10() {
		cost10 = 0;
		// Sums the cost of each of the next ten levels: at level 3 it adds the costs at levels 3
		// through 12.
		for (int i = Level; i < Level + 10; i++) {
			cost10 += UpgradeCostComposite.GetValue(workerType, upgradeType, i);
		}
	}

	public double Cost100 { get { return cost100; } }

	private void RefreshCost100() {
		cost100 = 0;
		// Same sum over the next hundred levels.
		for (int i = Level; i < Level + 100; i++) {
			cost100 += UpgradeCostComposite.GetValue(workerType, upgradeType, i);
		}
	}

	public double Power { get { return power; } }

	private void RefreshPower() {
		power = UpgradePowerComposite.GetValue(workerType, upgradeType, Level);
	}

	public double NextPower {
		get {
			if (Upgrades.Instance.Multiplier == 10) {
				return nextPower10;
			}
			else if (Upgrades.Instance.Multiplier == 100) {
				return nextPower100;
			}

			return nextPower1;
		}
	}

	public double NextPower1 { get { return nextPower1; } }

	private void RefreshNextPower1() {
		nextPower1 = UpgradePowerComposite.GetValue(workerType, upgradeType, Level + 1);
	}

	public double NextPower10 { get { return nextPower10; } }

	private void RefreshNextPower10() {
		nextPower10 = UpgradePowerComposite.GetValue(workerType, upgradeType, Level + 10);
	}

	public double NextPower100 { get { return nextPower100; } }

	private void RefreshNextPower100() {
		nextPower100 = UpgradePowerComposite.GetValue(workerType, upgradeType, Level + 100);
	}

	public bool CanUpgrade(int multiplier) {
		// A multiplier other than 1, 10 or 100 is never affordable.
		if (multiplier == 10 && Control.Instance.data.GeneralInfo.Money >= Cost10) {
			return true;
		}
		else if (multiplier == 100 && Control.Instance.data.GeneralInfo.Money >= Cost100) {
			return true;
		}
		else if (multiplier == 1 && Control.Instance.data.GeneralInfo.Money >= Cost) {
			return true;
		}

		return false;
	}

	public void ApplyUpgrade(int multiplier) {
		if (CanUpgrade(multiplier)) {
			if (multiplier == 10) {
				// Money is taken at the price before the upgrade; setting Level then refreshes
				// every cost for the new level.
				Control.Instance.data.GeneralInfo.Money -= Cost10;
				Level = Level + 10;
			}
			else if (multiplier == 100) {
				Control.Instance.data.GeneralInfo.Money -= Cost100;
				Level = Level + 100;
			}
			else if (multiplier == 1) {
				Control.Instance.data.GeneralInfo.Money -= Cost;
				Level = Level + 1;
			}
		}
	}

	public void ReloadData() {
		RefreshName();
		RefreshPower();
		RefreshNextPower1();
		RefreshNextPower10();
		RefreshNextPower100();
		RefreshDefinition1();
		RefreshDefinition10();
		RefreshDefinition100();
		RefreshCost1();
		RefreshCost10();
		RefreshCost100();
		upgradeChanged.Invoke();
	}

	public void ResetData() {
		// Setting Level already refreshes everything; ReloadData also refreshes the name and fires
		// the event a second time.
		Level = 0;
		ReloadData();
	}
}
