/*
 * Returns the description shown for a spell id. The six named spells each have their own text, and
 * any other id gets the speed-boost text that lasts until the next ascension. The wording is fixed
 * and is not built from the duration or power tables.
 */
using UnityEngine;

public class SpellDefinitionComposite : MonoBehaviour {
	public static string GetValue(int spellId) {
		switch (spellId) {
		    case (int)SpellType.PowerUp:
			return "Double the speed for all workers for 30 secs";
		    case (int)SpellType.QualityCertification:
			return "100% Critical Rate for all workers for 30 secs";
		    case (int)SpellType.ForgeMaster:
			return "+50 Critical Power for the Blacksmith for 30 secs";
		    case (int)SpellType.MagicMaster:
			return "+50 Critical Power for the Enchanter for 30 secs";
		    case (int)SpellType.Crystalisation:
			return "Convert all ores into Crystal.\n(Conversion rate depends on the ore)";
		    case (int)SpellType.BulkSale:
			return "Instantly sell all valuable items in inventory\nfor 10% of their value";
		}
		return "+10% speed for all workers.\nLast until next ascension.";
	}
}
