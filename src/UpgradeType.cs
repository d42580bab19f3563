/*
 * Upgrade kinds: manual, automatic, critical rate and critical power.
 */
using UnityEngine;

public enum UpgradeType
{
	Manual,
	Auto,
	CriticalRate,
	CriticalPower
}
