/*
 * Gives an upgrade's effect at a level. Click power is 3 plus the larger of the level and
 * 1.06^level - 1, so it grows linearly (13 at level 10) until the exponential overtakes it.
 * Critical rate approaches 1 and is 0.02 at level 1. Merchant critical power is the triangular
 * number of the level, so level 4 gives 10.
 */
using System;
using UnityEngine;

public static class UpgradePowerComposite {
	public static double GetValue(WorkerType workerType, UpgradeType upgradeType, int upgradeLevel) {
		if (upgradeType == UpgradeType.Manual) {
			return 3 + Math.Max(upgradeLevel, (Math.Pow(1.06, upgradeLevel) - 1));
		}
		else if (upgradeType == UpgradeType.Auto) {
			return Math.Max(upgradeLevel, ((Math.Pow(1.06, upgradeLevel) - 1)*2));
		}
		else if (upgradeType == UpgradeType.CriticalRate) {
			return 1 - Math.Pow(0.98D, upgradeLevel);
		}
		else { //UpgradeType.CriticalPower
			if (workerType == WorkerType.merchant) {
				return upgradeLevel*(upgradeLevel + 1)/2;
			}
			else {
				return upgradeLevel;
			}
		}
	}
}
