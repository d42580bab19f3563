/*
 * Gives how long each spell stays active after it is cast; Spells.ActivationTimeLeft and
 * MostActivationTimeLeft read this value. The four timed spells last 30 times one plus the
 * enchanter's mid ascension skill power, so power 0.5 gives 45. Every other id gets 0 and so never
 * counts as active.
 */
using UnityEngine;

public class SpellActiveDurationComposite : MonoBehaviour {
	public static float GetValue(int spellId) {
		switch (spellId) {
		    case (int)SpellType.PowerUp:
			return (float)(30 * (1 + AscensionSkills.Instance[WorkerType.enchanter, AscensionSkillType.Mid].Power));
		    case (int)SpellType.QualityCertification:
			return (float)(30 * (1 + AscensionSkills.Instance[WorkerType.enchanter, AscensionSkillType.Mid].Power));
		    case (int)SpellType.ForgeMaster:
			return (float)(30 * (1 + AscensionSkills.Instance[WorkerType.enchanter, AscensionSkillType.Mid].Power));
		    case (int)SpellType.MagicMaster:
			return (float)(30 * (1 + AscensionSkills.Instance[WorkerType.enchanter, AscensionSkillType.Mid].Power));
		    case (int)SpellType.Crystalisation:
			return 0;
		    case (int)SpellType.BulkSale:
			return 0;
		}
		return 0;
	}
}
