/*
 * Builds an upgrade's description line, with the current value first and the next value in
 * parentheses. The worker type picks the verb and product words, and the upgrade type picks the
 * sentence. The critical power text also depends on the worker type.
 */
using System;
using UnityEngine;

public static class UpgradeDefinitionComposite {
	public static string GetValue(WorkerType workerType, UpgradeType upgradeType, double power, double nextPower) {
		string workName;
		string workResult;

		if (workerType == WorkerType.miner) {
			workName = "Mine";
			workResult = "Ore";
		}
		else if (workerType == WorkerType.smelter) {
			workName = "Smelt";
			workResult = "Bar";
		}
		else if (workerType == WorkerType.blacksmith) {
			workName = "Forge";
			workResult = "Equipment";
		}
		else if (workerType == WorkerType.enchanter) {
			workName = "Enchant";
			workResult = "enchantment";
		}
		else {
			workName = "Sell";
			workResult = "Item";
		}


		if (upgradeType == UpgradeType.Manual) {
			return String.Format("{0} ({1}) Work Power to the {2} Button",
			    NiceNumber.Print(power), NiceNumber.Print(nextPower), workName);
		}
		else if (upgradeType == UpgradeType.Auto) {
			return String.Format("{2} for {0} ({1}) Work Power per second",
			    NiceNumber.Print(power), NiceNumber.Print(nextPower), workName);
		}
		else if (upgradeType == UpgradeType.CriticalRate) {
			// The rate is a fraction shown as a rounded percentage: level 2 gives 1 - 0.98^2 =
			// 0.0396, shown as 4%.
			if (workerType == WorkerType.merchant) {
				return String.Format("{0:0}% ({1:0}%) Critical Hit Chance (x2 money)",
				    100*power, 100*nextPower);
			}
			else {
				return String.Format("{0:0}% ({1:0}%) Critical Hit Chance",
				    100*power, 100*nextPower);
			}
		}
		else if (workerType == WorkerType.miner || workerType == WorkerType.smelter) {
			// A critical hit yields power extra units on top of the normal one, hence the + 1 on
			// both values.
			return String.Format("Critical Hits give {0} ({1}) {2} instead of 1",
			    NiceNumber.Print(power + 1), NiceNumber.Print(nextPower + 1), workResult);
		}
		else if (workerType == WorkerType.blacksmith || workerType == WorkerType.enchanter) {
			return String.Format("Critical Hits give +{0} (+{1}) to the item's modifier (+10% money per +1)",
			    NiceNumber.Print(power), NiceNumber.Print(nextPower));
		}
		else {
			// The remaining worker types print the power value as the percentage directly, without
			// scaling it by 100.
			return String.Format("Item sold worth {0:0}% ({1:0}%) more",
			    power, nextPower);
		}
	}
}
