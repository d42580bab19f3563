/*
 * Gives the wait after each cast, in the same units as GeneralInfo.Time; Spells.CooldownTimeLeft
 * compares it against the time since the stored cast. Any unmatched id falls to the longest wait,
 * 8 * 3600.
 */
using UnityEngine;

public class SpellCooldownComposite : MonoBehaviour {
	public static long GetValue(int spellId) {
		switch (spellId) {
		    case (int)SpellType.PowerUp:
			return 1800;
		    case (int)SpellType.QualityCertification:
			return 1800;
		    case (int)SpellType.ForgeMaster:
			return 3600;
		    case (int)SpellType.MagicMaster:
			return 3600;
		    case (int)SpellType.Crystalisation:
			return 2 * 3600;
		    case (int)SpellType.BulkSale:
			return 2 * 3600;
		}
		return 8 * 3600;
	}
}
