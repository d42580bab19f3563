/*
 * Maps a spell id to its display name; the six named spell types have their own names and any
 * other id returns the fallback name.
 */
using UnityEngine;

public class SpellNameComposite : MonoBehaviour {
	public static string GetValue(int spellId) {
		switch (spellId) {
		    case (int)SpellType.PowerUp:
			return "Power-Up";
		    case (int)SpellType.QualityCertification:
			return "Quality Certification";
		    case (int)SpellType.ForgeMaster:
			return "Forge Master";
		    case (int)SpellType.MagicMaster:
			return "Magic Master";
		    case (int)SpellType.Crystalisation:
			return "Crystalisation";
		    case (int)SpellType.BulkSale:
			return "Bulk Sale";
		}
		return "Potion of Power";
	}
}
