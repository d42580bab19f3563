/*
 * Ascension skill tiers, four of them, from Basic up to Expert.
 */
using UnityEngine;

public enum AscensionSkillType{
	Basic,
	Mid,
	Advanced,
	Expert
}
