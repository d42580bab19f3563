/*
 * Tracks spell activations and cooldowns and reports the value each spell currently applies.
 * Activations are timed on a private clock that only moves when AddTime is called. Cooldowns are
 * stamped with GeneralInfo.Time and stored in the saved spellbook. The number of usable spells
 * follows the total achievement level and is recomputed when achievements change or when
 * ReloadData runs. Spell ids are 1-based and index the array at id - 1.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class Spells {
	public static readonly int RankAmountToUnlock = 10;
	private static Spells instance = new Spells();
	public static Spells Instance { get { return instance; } }

	/// <summary>
	/// Activation time on the spellTime clock for each spell, indexed by id - 1; 0 means never
	/// activated.
	/// </summary>
	private float[] lastActivationTime = new float[Enum.GetValues(typeof (SpellType)).Length];
	private float spellTime;
	private UnityEvent spellUnlockedAmountChanged = new UnityEvent();
	[SerializeField] private int spellUnlockedAmount;

	public Spells() {
		// Keeps the unlocked count in step with achievement progress.
		Achievements.Instance.AchievementsChanged.AddListener(() => RefreshSpellUnlockedAmount());
	}

	public UnityEvent SpellUnlockedAmountChanged { get { return spellUnlockedAmountChanged; } }

	public int SpellUnlockedAmount { get { return spellUnlockedAmount; } }

	private void RefreshSpellUnlockedAmount() {
		int newSpellUnlockedAmount;

		if (Achievements.Instance.TotalLevel < 5) {
			newSpellUnlockedAmount = 0;
		}
		else if (Achievements.Instance.TotalLevel < 10) {
			newSpellUnlockedAmount = 1;
		}
		else {
			// From level 10 on, one more spell unlocks per 10 levels: total level 25 gives (25 +
			// 10) / 10 = 3, which matches RankRequiredToUnlock, where spell 3 needs 20.
			newSpellUnlockedAmount = (int) ((Achievements.Instance.TotalLevel + RankAmountToUnlock)/RankAmountToUnlock);
		}

		// Capped at four here and again at the number of SpellType values; the event fires only
		// when the count actually changes.
		newSpellUnlockedAmount = Math.Min(newSpellUnlockedAmount, 4);

		if (newSpellUnlockedAmount != spellUnlockedAmount) {
			spellUnlockedAmount = Math.Min(newSpellUnlockedAmount,
			    Enum.GetValues(typeof (SpellType)).Length);
			SpellUnlockedAmountChanged.Invoke();
		}
	}

	public int RankRequiredToUnlock(int spellId) {
		if (spellId == 1) {
			return 5;
		}

		return (spellId - 1)*RankAmountToUnlock;
	}

	public void UseSpell(int spellId) {
		// Starts the active period on the spell clock and stamps the cooldown start with the game
		// time.
		lastActivationTime[spellId - 1] = spellTime;
		SetCooldown(spellId, Control.Instance.data.GeneralInfo.Time);
	}

	public void AddTime(float timeToAdd) {
		spellTime += timeToAdd;
	}

	public float SpellPower(int spellId) {
		// While a spell is active its active value applies, otherwise its normal one, such as the
		// speed multiplier that workers read.
		if (ActivationTimeLeft(spellId) > 0) {
			return SpellPowerComposite.GetActiveValue(spellId);
		}

		return SpellPowerComposite.GetNormalValue(spellId);
	}

	public float ActivationTimeLeft(int spellId) {
		if (lastActivationTime[spellId - 1] == 0) {
			return 0;
		}

		// A duration of 30, activation at spellTime 100 and a current time of 112 leave 18; past
		// 130 the result is 0.
		float timeLeft = spellTime - lastActivationTime[spellId - 1];

		if (timeLeft > SpellActiveDurationComposite.GetValue(spellId)) {
			return 0;
		}

		return SpellActiveDurationComposite.GetValue(spellId) - timeLeft;
	}

	public float MostActivationTimeLeft() {
		float max = 0;

		for (int i = 0; i < lastActivationTime.Length; i++) {
			float timeLeft = spellTime - lastActivationTime[i];
			// A spell that was never activated gets an elapsed time of float.MaxValue so the
			// duration check skips it.
			if (lastActivationTime[i] == 0) {
				timeLeft = float.MaxValue;
			}
			if (timeLeft <= SpellActiveDurationComposite.GetValue(i + 1)) {
				max = Math.Max(max, SpellActiveDurationComposite.GetValue(i + 1) - timeLeft);
			}
		}

		return max;
	}

	public long CooldownTimeLeft(int spellId) {
		// The cooldown field holds the time of the last cast: cast at 1000 with cooldown 1800,
		// time 1500 leaves 1300.
		long timeLeft = Control.Instance.data.GeneralInfo.Time - GetCooldown(spellId);

		if (timeLeft > SpellCooldownComposite.GetValue(spellId)) {
			return 0;
		}

		return SpellCooldownComposite.GetValue(spellId) - timeLeft;
	}

	public long MinCooldownTimeLeft() {
		long minTimeLeft = long.MaxValue;

		// Only unlocked ids 1..SpellUnlockedAmount count; with none unlocked the result stays
		// long.MaxValue.
		for (int i = 1; i <= lastActivationTime.Length && i <= SpellUnlockedAmount; i++) {
			minTimeLeft = Math.Min(minTimeLeft, CooldownTimeLeft(i));
		}

		return minTimeLeft;
	}

	public void ReloadData() {
		RefreshSpellUnlockedAmount();
	}

	private long GetCooldown(int spellId) {
		switch (spellId) {
			case (int) SpellType.PowerUp:
				return Control.Instance.data.Spellbook.Spell1Cooldown;
			case (int) SpellType.QualityCertification:
				return Control.Instance.data.Spellbook.Spell2Cooldown;
			case (int) SpellType.ForgeMaster:
				return Control.Instance.data.Spellbook.Spell3Cooldown;
			case (int) SpellType.MagicMaster:
				return Control.Instance.data.Spellbook.Spell4Cooldown;
			case (int) SpellType.Crystalisation:
				return Control.Instance.data.Spellbook.Spell5Cooldown;
			case (int) SpellType.BulkSale:
				return Control.Instance.data.Spellbook.Spell6Cooldown;
			default:
				return Control.Instance.data.Spellbook.Spell7Cooldown;
		}
	}

	private void SetCooldown(int spellId, long newCooldown) {
		switch (spellId) {
			case (int) SpellType.PowerUp:
				Control.Instance.data.Spellbook.Spell1Cooldown = newCooldown;
				break;
			case (int) SpellType.QualityCertification:
				Control.Instance.data.Spellbook.Spell2Cooldown = newCooldown;
				break;
			case (int) SpellType.ForgeMaster:
				Control.Instance.data.Spellbook.Spell3Cooldown = newCooldown;
				break;
			case (int) SpellType.MagicMaster:
				Control.Instance.data.Spellbook.Spell4Cooldown = newCooldown;
				break;
			case (int) SpellType.Crystalisation:
				Control.Instance.data.Spellbook.Spell5Cooldown = newCooldown;
				break;
			case (int) SpellType.BulkSale:
				Control.Instance.data.Spellbook.Spell6Cooldown = newCooldown;
				break;
			default:
				Control.Instance.data.Spellbook.Spell7Cooldown = newCooldown;
				break;
		}
	}
}
