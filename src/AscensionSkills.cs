/*
 * Owns one AscensionSkill for each worker type and tier in a single shared instance and keeps the
 * skill-point budget. The total comes from the ascension level. The free amount is recounted
 * whenever a skill's level changes or Ascension raises AscensionChanged, and AscensionSkillApplied
 * is raised after each recount. The Modifier held here decides whether AscensionSkill.ApplySkill
 * spends or refunds a point.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Utility;

public class AscensionSkills
{
    private static AscensionSkills instance = new AscensionSkills();
    public static AscensionSkills Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// Indexed [worker, tier] by the enums' integer values, so both enums must map to indices below
    /// their member counts.
    /// </summary>
    [SerializeField]
    private AscensionSkill[,] skillArray = new AscensionSkill[Enum.GetValues(typeof(WorkerType)).Length, Enum.GetValues(typeof(AscensionSkillType)).Length];

    [SerializeField]
    private int skillPointAmount;
    [SerializeField]
    private int totalSkillPoint;
    [SerializeField]
    private double nextTarget;

    [SerializeField]
    private AscensionSkillModifier modifier;

    public AscensionSkills()
    {
        foreach (AscensionSkillType skillType in Enum.GetValues(typeof(AscensionSkillType)))
        {
            foreach (WorkerType workerType in Enum.GetValues(typeof(WorkerType)))
            {
                skillArray[(int)workerType, (int)skillType] = new AscensionSkill(workerType, skillType);
                skillArray[(int)workerType, (int)skillType].AscensionSkillChanged.AddListener(() => RefreshSkillPointAmount());
            }
        }

        // Reading Ascension.Instance here makes that singleton exist before this constructor
        // finishes.
        Ascension.Instance.AscensionChanged.AddListener(() => RefreshSkillPointAmount());
    }

    private UnityEvent ascensionSkillApplied = new UnityEvent();
    public UnityEvent AscensionSkillApplied
    {
        get { return ascensionSkillApplied; }
    }
    public int SkillPointAmount
    {
        get { return skillPointAmount; }
    }
    public int TotalSkillPoint
    {
        get { return totalSkillPoint; }
    }
    private void RefreshSkillPointAmount()
    {
        // The total is 2 * ceil(log2(level + 1)): level 0 gives 0, 1 gives 2 and 5 gives 6. The
        // free amount subtracts every skill's level from that total, so at level 5 with four
        // levels bought, 2 points remain.
        int newSkillPointAmount = (int)(2 * Math.Ceiling(Math.Log(Ascension.Instance.Level + 1, 2)));
        totalSkillPoint = newSkillPointAmount;

        foreach (AscensionSkillType skillType in Enum.GetValues(typeof(AscensionSkillType)))
        {
            foreach (WorkerType workerType in Enum.GetValues(typeof(WorkerType)))
            {
                newSkillPointAmount = newSkillPointAmount - skillArray[(int)workerType, (int)skillType].Level;
            }
        }

        skillPointAmount = newSkillPointAmount;
        RefreshNextTarget();

        AscensionSkillApplied.Invoke();
    }

    public double NextTarget
    {
        get { return nextTarget; }
    }
    private void RefreshNextTarget()
    {
        // A level of 0 has no next target and reports 0.
        if (Ascension.Instance.Level != 0)
        {
            // The smallest power of two above the current level, which is the next level where the
            // total grows: level 3 gives 4 and level 4 gives 8.
            nextTarget = Math.Pow(2, Math.Ceiling(Math.Log(Ascension.Instance.Level + 1, 2)));
        }
        else
        {
            nextTarget = 0;
        }
    }

    public AscensionSkillModifier Modifier
    {
        get { return modifier; }
        set { modifier = value; }
    }

    public IAscensionSkill this[WorkerType workerType, AscensionSkillType skillType]
    {
        get { return skillArray[(int)workerType, (int)skillType]; }
    }

    public void ReloadData()
    {
        foreach (AscensionSkillType skillType in Enum.GetValues(typeof(AscensionSkillType)))
        {
            foreach (WorkerType workerType in Enum.GetValues(typeof(WorkerType)))
            {
                skillArray[(int)workerType, (int)skillType].ReloadData();
            }
        }

        RefreshSkillPointAmount();
    }

    public void ResetData()
    {
        foreach (AscensionSkillType skillType in Enum.GetValues(typeof(AscensionSkillType)))
        {
            foreach (WorkerType workerType in Enum.GetValues(typeof(WorkerType)))
            {
                // Each skill's reset sets its level and raises AscensionSkillChanged, so points
                // are recounted after every skill and no separate refresh is needed here.
                skillArray[(int)workerType, (int)skillType].ResetData();
            }
        }
    }
}
