/*
 * Holds each spell's effect value for while it is active and for while it is not, and
 * Spells.SpellPower chooses between them by whether activation time remains. The first case is a
 * 2x multiplier when active and 1 otherwise, and unmatched ids give 1.10 and 1.
 */
using UnityEngine;

public class SpellPowerComposite : MonoBehaviour {
	public static float GetActiveValue(int spellId) {
		switch (spellId) {
		    case (int)SpellType.PowerUp:
			return 2;
		    case (int)SpellType.QualityCertification:
			return 1;
		    case (int)SpellType.ForgeMaster:
			return 50;
		    case (int)SpellType.MagicMaster:
			return 50;
		    case (int)SpellType.Crystalisation:
			return 1;
		    case (int)SpellType.BulkSale:
			return 0.1f;
		}
		return 1.10f;
	}

	public static float GetNormalValue(int spellId) {
		switch (spellId) {
		    case (int)SpellType.PowerUp:
			return 1;
		    case (int)SpellType.QualityCertification:
			return 0;
		    case (int)SpellType.ForgeMaster:
			return 0;
		    case (int)SpellType.MagicMaster:
			return 0;
		    case (int)SpellType.Crystalisation:
			return 0;
		    case (int)SpellType.BulkSale:
			return 0;
		}
		return 1;
	}
}
