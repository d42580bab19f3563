/*
 * The two ascension skill modifiers, Plus and Minus.
 */
using UnityEngine;

public enum AscensionSkillModifier {
	Plus,
	Minus
}
