/*
 * Prices a single level as a base curve times an upgrade-type factor and a worker-type factor,
 * less the merchant advanced ascension discount. Click and auto costs start at 110 and grow by
 * 1.1487 per level. Critical costs start at 3000 at level 0 and grow fourfold per level. A miner
 * click upgrade at level 0 costs 110 * 1.02 * 1.05 = 117.81 before the (1 - power) discount factor
 * is applied.
 */
using System;
using UnityEngine;

public static class UpgradeCostComposite {
	public static double GetValue(WorkerType workerType, UpgradeType upgradeType, int upgradeLevel) {
		double baseNo;
		if (upgradeType == UpgradeType.Manual || upgradeType == UpgradeType.Auto) {
			baseNo = 10 + Math.Pow(1.1487, upgradeLevel)*100;
		}
		else {
			baseNo = 1000 + Math.Pow(4, (upgradeLevel + 0.5))*10*100;
		}

		double upgradeTypeIncrease;
		if (upgradeType == UpgradeType.Manual) {
			upgradeTypeIncrease = 1.02D;
		}
		else if (upgradeType == UpgradeType.Auto) {
			upgradeTypeIncrease = 1.23D;
		}
		else if (upgradeType == UpgradeType.CriticalRate) {
			upgradeTypeIncrease = 1.51D;
		}
		else {
			upgradeTypeIncrease = 1.92D;
		}

		double workerTypeIncrease;
		if (workerType == WorkerType.miner) {
			workerTypeIncrease = 1.05D;
		}
		else if (workerType == WorkerType.smelter) {
			workerTypeIncrease = 1.19D;
		}
		else if (workerType == WorkerType.blacksmith) {
			workerTypeIncrease = 1.48D;
		}
		else if (workerType == WorkerType.enchanter) {
			workerTypeIncrease = 2.13D;
		}
		else {
			workerTypeIncrease = 1.77D;
		}

		return (baseNo)*upgradeTypeIncrease*workerTypeIncrease*(1-AscensionSkills.Instance[WorkerType.merchant, AscensionSkillType.Advanced].Power);
	}
}
