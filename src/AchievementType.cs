/*
 * Kinds of achievement tracked, from money and metal to business level.
 */
using UnityEngine;

public enum AchievementType {
	Money,
	Metal,
	Enchantment,
	ItemSold,
	BusinessLevel
}
