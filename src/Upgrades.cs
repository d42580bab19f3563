/*
 * Holds one Upgrade for every pairing of worker type and upgrade type, in a single instance
 * created eagerly. The array is indexed by the enum values cast to int, so both enums must number
 * from 0 without gaps. Multiplier is the shared batch size that each Upgrade reads for its Cost,
 * Definition and NextPower. ReloadData and ResetData pass the call on to every entry.
 */
using System;
using UnityEngine;

public class Upgrades {
	private static Upgrades instance = new Upgrades();
	public static Upgrades Instance { get { return instance; } }

	private int multiplier = 1;
	[SerializeField] private Upgrade[,] upgradeArray = new Upgrade[Enum.GetValues(typeof (WorkerType)).Length,
	                                                               Enum.GetValues(typeof (UpgradeType)).Length];

	public Upgrades() {
		foreach (UpgradeType upgradeValue in Enum.GetValues(typeof (UpgradeType))) {
			foreach (WorkerType workerValue in Enum.GetValues(typeof (WorkerType))) {
				upgradeArray[(int) workerValue, (int) upgradeValue] = new Upgrade(workerValue, upgradeValue);
			}
		}
	}

	public int Multiplier {
		get { return multiplier; }
		set {
			// Cached values do not change with the multiplier, but firing every UpgradeChanged
			// makes listeners re-read the variant it now selects.
			multiplier = value;

			foreach (UpgradeType upgradeValue in Enum.GetValues(typeof (UpgradeType))) {
				foreach (WorkerType workerValue in Enum.GetValues(typeof (WorkerType))) {
					upgradeArray[(int) workerValue, (int) upgradeValue].UpgradeChanged.Invoke();
				}
			}
		}
	}

	#region UpgradesArray
	public IUpgrade this[WorkerType workerType, UpgradeType upgradeType] {
		get { return upgradeArray[(int) workerType, (int) upgradeType]; }
	}
	#endregion

	public void ReloadData() {
		foreach (UpgradeType upgradeValue in Enum.GetValues(typeof (UpgradeType))) {
			foreach (WorkerType workerValue in Enum.GetValues(typeof (WorkerType))) {
				upgradeArray[(int) workerValue, (int) upgradeValue].ReloadData();
			}
		}
	}

	public void ResetData() {
		foreach (UpgradeType upgradeValue in Enum.GetValues(typeof (UpgradeType))) {
			foreach (WorkerType workerValue in Enum.GetValues(typeof (WorkerType))) {
				upgradeArray[(int) workerValue, (int) upgradeValue].ResetData();
			}
		}
	}
}
