/*
 * Reads a spell's stored cooldown value straight from the saved spellbook, using one field per
 * spell slot, and any unmatched id falls to the seventh field. It returns the stored value
 * unchanged, the same lookup Spells.GetCooldown does, and does not subtract it from the current
 * time.
 */
using UnityEngine;

public class SpellTimeLeftComposite : MonoBehaviour {
    public static long GetValue(int spellId) {
	switch (spellId) {
	case (int)SpellType.PowerUp:
	    return Control.Instance.data.Spellbook.Spell1Cooldown;
	case (int)SpellType.QualityCertification:
	    return Control.Instance.data.Spellbook.Spell2Cooldown;
	case (int)SpellType.ForgeMaster:
	    return Control.Instance.data.Spellbook.Spell3Cooldown;
	case (int)SpellType.MagicMaster:
	    return Control.Instance.data.Spellbook.Spell4Cooldown;
	case (int)SpellType.Crystalisation:
	    return Control.Instance.data.Spellbook.Spell5Cooldown;
	case (int)SpellType.BulkSale:
	    return Control.Instance.data.Spellbook.Spell6Cooldown;
	}
	return Control.Instance.data.Spellbook.Spell7Cooldown;
    }
}
