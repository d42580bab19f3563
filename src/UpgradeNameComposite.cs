/// <summary>
/// Names an upgrade by its upgrade type alone, except that critical power for the merchant is
/// called Bargain.
/// </summary>
public static class UpgradeNameComposite {
	public static string GetValue(WorkerType workerType, UpgradeType upgradeType) {
		if (upgradeType == UpgradeType.Manual) {
			return "Click Power";
		}
		else if (upgradeType == UpgradeType.Auto) {
			return "Auto Power";
		}
		else if (upgradeType == UpgradeType.CriticalRate) {
			return "Critical Rate";
		}
		else if (workerType == WorkerType.merchant) {
			return "Bargain";
		}
		else {
			return "Critical Power";
		}
	}
}
