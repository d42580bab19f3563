/*
 * Models one skill tier for one worker type. Its level lives in per-worker storage reached through
 * WorkerHelper. Power, NextPower, Name and Definition are cached from the static composites and
 * recomputed whenever Level is set. Spending and refunding go through ApplySkill, which reads the
 * global AscensionSkills modifier and free-point count to pick the direction and decide whether
 * the change is allowed. Each level change raises AscensionSkillChanged, which AscensionSkills
 * uses to recount free points. A raise also fires the static AscensionSkillIncreased event, which
 * all instances share.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class AscensionSkill : IAscensionSkill
{
    /// <summary>
    /// Gives access to this worker type's stored skill levels; Level reads and writes one of its
    /// four tier fields.
    /// </summary>
    private WorkerHelper workerHelper;
    private WorkerType workerType;
    private AscensionSkillType skillType;

    [SerializeField]
    private string name;
    [SerializeField]
    private string definition;
    [SerializeField]
    private double power;
    [SerializeField]
    private double nextPower;

    private UnityEvent ascensionSkillChanged = new UnityEvent();

    public AscensionSkill(WorkerType workerType, AscensionSkillType skillType)
    {
        this.workerType = workerType;
        this.skillType = skillType;
        this.workerHelper = new WorkerHelper(workerType);


        RefreshName();
        RefreshPower();
        RefreshNextPower();
        RefreshDefinition();
    }
    
    public class AscensionSkillEvent : UnityEvent<WorkerType, AscensionSkillType> { };
    /// <summary>
    /// The event is static, so one event serves every skill instance, and listeners tell them apart
    /// by the worker and skill type arguments.
    /// </summary>
    private static AscensionSkillEvent ascensionSkillIncreased = new AscensionSkillEvent();

    public static AscensionSkillEvent AscensionSkillIncreased
    {
        get { return ascensionSkillIncreased; }
    }
    public UnityEvent AscensionSkillChanged
    {
        get { return ascensionSkillChanged; }
    }

    /// <summary>
    /// Only CanChangeSkillPoint enforces this bound; the Level setter stores whatever value it is
    /// given.
    /// </summary>
    public static readonly int maxLevel = 10;
    public int Level
    {
        get
        {
            switch (skillType)
            {
                case (AscensionSkillType.Basic):
                    return workerHelper.BasicAscensionSkill;
                case (AscensionSkillType.Mid):
                    return workerHelper.MidAscensionSkill;
                case (AscensionSkillType.Advanced):
                    return workerHelper.AdvancedAscensionSkill;
                case (AscensionSkillType.Expert):
                    return workerHelper.ExpertAscensionSkill;
                default:
                    // Any other tier value is reported through Utility.Assert.Break and reads as
                    // level 0.
                    Utility.Assert.Break("Upgrade type not supported"); return 0;
            }
        }
        set
        {
            switch (skillType)
            {
                case (AscensionSkillType.Basic):
                    workerHelper.BasicAscensionSkill = value;
                    break;
                case (AscensionSkillType.Mid):
                    workerHelper.MidAscensionSkill = value;
                    break;
                case (AscensionSkillType.Advanced):
                    workerHelper.AdvancedAscensionSkill = value;
                    break;
                case (AscensionSkillType.Expert):
                    workerHelper.ExpertAscensionSkill = value;
                    break;
                default:
                    Utility.Assert.Break("Upgrade type not supported"); break;
            }
            // Power and NextPower must be refreshed before Definition, which formats both. The
            // event comes last, so listeners see the updated values.
            RefreshPower();
            RefreshNextPower();
            RefreshDefinition();
            ascensionSkillChanged.Invoke();
        }
    }

    /// <summary>
    /// The ascension level at which this tier unlocks; it depends only on the tier, as the
    /// composite at the end shows.
    /// </summary>
    public double UnlockLevel
    {
        get
        {
            return AscensionSkillUnlockLevelComposite.GetValue(workerType, skillType);
        }
    }

    public string Name
    {
        get { return name; }
    }
    private void RefreshName()
    {
        name = AscensionSkillNameComposite.GetValue(workerType, skillType);
    }
    public string Definition
    {
        get { return definition; }
    }
    private void RefreshDefinition()
    {
        definition = AscensionSkillDefinitionComposite.GetValue(workerType, skillType, power, nextPower);
    }
    public double Power
    {
        get { return power; }
    }
    private void RefreshPower()
    {
        power = AscensionSkillPowerComposite.GetValue(workerType, skillType, Level);
    }
    public double NextPower
    {
        get { return nextPower; }
    }
    private void RefreshNextPower()
    {
        // NextPower is computed for Level + 1 whatever maxLevel is, so the bracketed preview in
        // Definition always has a value.
        nextPower = AscensionSkillPowerComposite.GetValue(workerType, skillType, Level + 1);
    }
    public bool CanChangeSkillPoint()
    {
        // In Plus mode a change needs a free point and room below maxLevel. For any other modifier
        // value it needs a level above 0 to refund.
        if (AscensionSkills.Instance.Modifier == AscensionSkillModifier.Plus)
        {
            if (AscensionSkills.Instance.SkillPointAmount > 0 && Level < maxLevel)
            {
                return true;
            }
        }
        else
        {
            if (Level > 0)
            {
                return true;
            }
        }
        return false;
    }

    public void ApplySkill()
    {
        if (CanChangeSkillPoint())
        {
            if (AscensionSkills.Instance.Modifier == AscensionSkillModifier.Plus)
            {
                // Only a raise fires the static event; lowering a level fires just
                // AscensionSkillChanged, through the setter.
                Level++;
                AscensionSkillIncreased.Invoke(workerType, skillType);
            }
            else
            {
                Level--;
            }
        }
    }

    public void ReloadData()
    {
        RefreshName();
        RefreshPower();
        RefreshNextPower();
        RefreshDefinition();

        ascensionSkillChanged.Invoke();
    }

    public void ResetData()
    {
        // Setting Level already refreshes the values and raises the event. ReloadData then
        // refreshes the name as well and raises the event again.
        Level = 0;

        ReloadData();
    }
}

public static class AscensionSkillDefinitionComposite
{
    /// <summary>
    /// Switches on tier first, then on worker. The Basic tier does not list blacksmith, so
    /// blacksmith and any unnamed worker share the default text. Mid and Advanced name blacksmith
    /// and give the default to the rest. Expert and any other tier fall to a placeholder.
    /// </summary>
    public static string GetValue(WorkerType workerType, AscensionSkillType skillType, double power, double nextPower)
    {
        switch (skillType)
        {
            case (AscensionSkillType.Basic):
                switch (workerType)
                {
                    case (WorkerType.miner):
                        // Fractional powers are shown as percentages by multiplying by 100. The
                        // miner's Basic skill at level 3 has power 0.03, which is shown scaled to
                        // 3.
                        return string.Format("When the Miner do a Critical Hit, {0}% ({1}%) to find a Crystal", 100 * power, 100 * nextPower);
                    case (WorkerType.smelter):
                        return string.Format("+{0} (+{1}) item's modifier for all equipment (+10% money per +1)", power, nextPower);
                    case (WorkerType.merchant):
                        return string.Format("x{0} (x{1}) to the Merchant selling speed", NiceNumber.Print(power), NiceNumber.Print(nextPower));
                    default:
                        return string.Format("Critical Hits give +{0}% (+{1}%) item's modifier (+10% money per +1)", 100 * power, 100 * nextPower);
                }
            case (AscensionSkillType.Mid):
                switch (workerType)
                {
                    case (WorkerType.miner):
                        return string.Format("Crystal worth {0}% ({1}%) more money", 100 * power, 100 * nextPower);
                    case (WorkerType.smelter):
                        return string.Format("The blacksmith has {0}% ({1}%) chance to make 2 items instead of 1", 100 * power, 100 * nextPower);
                    case (WorkerType.merchant):
                        return string.Format("Merchant can sell a maximum of {0} ({1}) items per second", power, nextPower);
                    case (WorkerType.blacksmith):
                        return string.Format("Mail production is {0}% ({1}%) faster and worth {0}% ({1}%) more", 100 * power, 100 * nextPower);
                    default:
                        // The duration is a 30-second base scaled by 1 + power. At level 4 the
                        // power is 4 / 20 = 0.2, which gives 36.0 seconds, and the next power of
                        // 0.25 gives 37.5.
                        return string.Format("Spells (from the spellbook) stay active for {0:0.0} ({1:0.0}) seconds", 30 * (1 + power), 30 * (1 + nextPower));
                }
            case (AscensionSkillType.Advanced):
                switch (workerType)
                {
                    case (WorkerType.miner):
                        // "{0:0}" rounds to a whole percent, so at level 5 a power of 5 / 15 shows
                        // as 33.
                        return string.Format("Ores, bars and equipment production take {0:0}% ({1:0}%) less time", 100 * power, 100 * nextPower);
                    case (WorkerType.smelter):
                        return string.Format("Ores, bars and equipment max production per second is {0:0} ({1:0})",
                            power, nextPower);
                    case (WorkerType.merchant):
                        return string.Format("Upgrades cost {0:0}% ({1:0}%) less money", 100 * power, 100 * nextPower);
                    case (WorkerType.blacksmith):
                        return string.Format("+{0} (+{1}) item's modifier if you make 5 or more equipment per second", power, nextPower);
                    default:
                        return string.Format("+{0} (+{1}) to the value multiplier of all enchantments", power, nextPower);
                }
            default:
                return "Coming soon";
        }
    }
}
public static class AscensionSkillNameComposite
{
    public static string GetValue(WorkerType workerType, AscensionSkillType skillType)
    {
        switch (skillType)
        {
            case (AscensionSkillType.Basic):
                switch (workerType)
                {
                    case (WorkerType.miner):
                        return "Lucky!";
                    case (WorkerType.smelter):
                        return "Metal Quality";
                    case (WorkerType.merchant):
                        return "Charisma";
                    default:
                        return "Crit Quality";
                }
            case (AscensionSkillType.Mid):
                switch (workerType)
                {
                    case (WorkerType.miner):
                        return "Polished Crystal";
                    case (WorkerType.smelter):
                        return "Metal Quantity";
                    case (WorkerType.merchant):
                        return "Popularity";
                    case (WorkerType.blacksmith):
                        return "Mail Mastery";
                    default:
                        return "Meditation";
                }
            case (AscensionSkillType.Advanced):
                switch (workerType)
                {
                    case (WorkerType.miner):
                        return "Metal Efficiency";
                    case (WorkerType.smelter):
                        return "Push the limit";
                    case (WorkerType.merchant):
                        return "Cheap Tools";
                    case (WorkerType.blacksmith):
                        return "Faster is better";
                    default:
                        return "Money Ritual";
                }
            default:
                return "Coming soon";
        }
    }
}
public static class AscensionSkillPowerComposite
{
    /// <summary>
    /// Each tier and worker has its own curve in the level. Depending on how Definition formats it,
    /// the result is a fraction, a multiplier or a flat amount.
    /// </summary>
    public static double GetValue(WorkerType workerType, AscensionSkillType skillType, int skillLevel)
    {
        switch (skillType)
        {
            case (AscensionSkillType.Basic):
                switch (workerType)
                {
                    case (WorkerType.miner):
                        return skillLevel / 100d;
                    case (WorkerType.smelter):
                        return skillLevel;
                    case (WorkerType.merchant):
                        // Doubles with each level, so level 3 gives x8.
                        return Math.Pow(2, skillLevel);
                    default:
                        return skillLevel / 10d;
                }
            case (AscensionSkillType.Mid):
                switch (workerType)
                {
                    case (WorkerType.miner):
                        return skillLevel / 10d;
                    case (WorkerType.smelter):
                        return skillLevel / 100d;
                    case (WorkerType.merchant):
                        return skillLevel + 5;
                    case (WorkerType.blacksmith):
                        return skillLevel / 10d;
                    default:
                        return skillLevel / 20d;
                }
            case (AscensionSkillType.Advanced):
                switch (workerType)
                {
                    case (WorkerType.miner):
                        // L / (10 + L) rises toward 1 without reaching it: level 5 gives about
                        // 0.33 and level 10 gives 0.5.
                        return skillLevel / (10d + skillLevel);
                    case (WorkerType.smelter):
                        // This is integer division, so level 3 gives 5 + 1 = 6, the same as level
                        // 2; only even levels raise the value.
                        return 5 + skillLevel / 2;
                    case (WorkerType.merchant):
                        return skillLevel / (10d + skillLevel);
                    case (WorkerType.blacksmith):
                        return skillLevel * 2;
                    default:
                        return 5 * skillLevel;
                }
            default:
                // Tiers not listed, Expert among them, have a constant power of 1.
                return 1;
        }
    }
}
public static class AscensionSkillUnlockLevelComposite
{
    /// <summary>
    /// Unlock levels do not vary by worker type. Expert and any unlisted tier share Basic's value
    /// of 1.
    /// </summary>
    public static double GetValue(WorkerType workerType, AscensionSkillType skillType)
    {
        switch (skillType)
        {
            case (AscensionSkillType.Basic):
                return 1;
            case (AscensionSkillType.Mid):
                return 32;
            case (AscensionSkillType.Advanced):
                return 131000;
            default:
                return 1;
        }
    }

}
