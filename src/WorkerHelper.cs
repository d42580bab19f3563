/*
 * Gives one uniform view of a worker's saved state, whatever its type. A WorkerHelper is fixed to
 * one WorkerType when it is constructed, and every property switches on that type to read or write
 * the matching record (MinerInfo, SmelterInfo, BlacksmithInfo, EnchanterInfo or MerchantInfo) in
 * Control.Instance.data. Nothing is cached: each access goes back to Control's data, so reads
 * after Load or Import see whatever that data then holds, and writes are included in the next
 * Control.Save. It also maps the type to a display name for a selection and to the matching
 * IWorkerControl singleton.
 */
using System;
using UnityEngine;

public class WorkerHelper
{
    /// <summary>
    /// Readonly, so a helper never changes type; a different worker needs a new helper.
    /// </summary>
    public readonly WorkerType workerType;

    /// <summary>
    /// The type is not validated here. An unsupported value only reaches a default branch when a
    /// property is used.
    /// </summary>
    public WorkerHelper(WorkerType workerType)
    {
        this.workerType = workerType;
    }

    /// <summary>
    /// Reads or writes Progression on the info record that matches workerType.
    /// </summary>
    public double Progress
    {
        get
        {
            // For example, a miner helper returns data.MinerInfo.Progression and a smelter helper
            // returns the SmelterInfo value.
            switch (workerType)
            {
                case WorkerType.miner:
                    // Goes through Control.Instance.data on every call; if Control's data field is
                    // null, this throws a NullReferenceException.
                    return Control.Instance.data.MinerInfo.Progression;
                case WorkerType.smelter:
                    return Control.Instance.data.SmelterInfo.Progression;
                case WorkerType.blacksmith:
                    return Control.Instance.data.BlacksmithInfo.Progression;
                case WorkerType.enchanter:
                    return Control.Instance.data.EnchanterInfo.Progression;
                case WorkerType.merchant:
                    return Control.Instance.data.MerchantInfo.Progression;
                // For a type outside the five cases, Utility.Assert.Break is called and 0 is
                // returned, so the caller gets a zero rather than an exception from this code.
                default:
                    Utility.Assert.Break("Worker Type not supported");
                    return 0;
            }
        }
        // Writes straight into the info record with no clamping; Control's Update persists it on
        // the next periodic Save.
        set
        {
            switch (workerType)
            {
                case WorkerType.miner:
                    Control.Instance.data.MinerInfo.Progression = value;
                    return;
                case WorkerType.smelter:
                    Control.Instance.data.SmelterInfo.Progression = value;
                    return;
                case WorkerType.blacksmith:
                    Control.Instance.data.BlacksmithInfo.Progression = value;
                    return;
                case WorkerType.enchanter:
                    Control.Instance.data.EnchanterInfo.Progression = value;
                    return;
                case WorkerType.merchant:
                    Control.Instance.data.MerchantInfo.Progression = value;
                    return;
                // For an unsupported type, no record is changed after the Assert.Break call.
                default:
                    Utility.Assert.Break("Worker Type not supported");
                    return;
            }
        }
    }

    /// <summary>
    /// Same routing as Progress, for the selection id that SelectionName turns into text.
    /// </summary>
    public int SelectionId
    {
        get
        {
            switch (workerType)
            {
                case WorkerType.miner:
                    return Control.Instance.data.MinerInfo.SelectionId;
                case WorkerType.smelter:
                    return Control.Instance.data.SmelterInfo.SelectionId;
                case WorkerType.blacksmith:
                    return Control.Instance.data.BlacksmithInfo.SelectionId;
                case WorkerType.enchanter:
                    return Control.Instance.data.EnchanterInfo.SelectionId;
                case WorkerType.merchant:
                    return Control.Instance.data.MerchantInfo.SelectionId;
                // Falls back to 0 after Assert.Break. For the same unsupported type, SelectionName
                // then gets null from GetSelectionName's own default branch.
                default:
                    Utility.Assert.Break("Worker Type not supported");
                    return 0;
            }
        }
        // Stored without comparing it to MaxSelectionId; keeping the two consistent is left to the
        // caller.
        set
        {
            switch (workerType)
            {
                case WorkerType.miner:
                    Control.Instance.data.MinerInfo.SelectionId = value;
                    return;
                case WorkerType.smelter:
                    Control.Instance.data.SmelterInfo.SelectionId = value;
                    return;
                case WorkerType.blacksmith:
                    Control.Instance.data.BlacksmithInfo.SelectionId = value;
                    return;
                case WorkerType.enchanter:
                    Control.Instance.data.EnchanterInfo.SelectionId = value;
                    return;
                case WorkerType.merchant:
                    Control.Instance.data.MerchantInfo.SelectionId = value;
                    return;
                default:
                    Utility.Assert.Break("Worker Type not supported");
                    return;
            }
        }
    }
    /// <summary>
    /// Routes to MaxSelectionId, which each record keeps separately from SelectionId.
    /// </summary>
    public int MaxSelectionId
    {
        get
        {
            switch (workerType)
            {
                case WorkerType.miner:
                    return Control.Instance.data.MinerInfo.MaxSelectionId;
                case WorkerType.smelter:
                    return Control.Instance.data.SmelterInfo.MaxSelectionId;
                case WorkerType.blacksmith:
                    return Control.Instance.data.BlacksmithInfo.MaxSelectionId;
                case WorkerType.enchanter:
                    return Control.Instance.data.EnchanterInfo.MaxSelectionId;
                case WorkerType.merchant:
                    return Control.Instance.data.MerchantInfo.MaxSelectionId;
                default:
                    Utility.Assert.Break("Worker Type not supported");
                    return 0;
            }
        }
        // Same setter pattern as the others; there is no check that the new maximum is at least
        // the current SelectionId.
        set
        {
            switch (workerType)
            {
                case WorkerType.miner:
                    Control.Instance.data.MinerInfo.MaxSelectionId = value;
                    return;
                case WorkerType.smelter:
                    Control.Instance.data.SmelterInfo.MaxSelectionId = value;
                    return;
                case WorkerType.blacksmith:
                    Control.Instance.data.BlacksmithInfo.MaxSelectionId = value;
                    return;
                case WorkerType.enchanter:
                    Control.Instance.data.EnchanterInfo.MaxSelectionId = value;
                    return;
                case WorkerType.merchant:
                    Control.Instance.data.MerchantInfo.MaxSelectionId = value;
                    return;
                default:
                    Utility.Assert.Break("Worker Type not supported");
                    return;
            }
        }
    }

    /// <summary>
    /// Routes to ManualLevel on the record that matches workerType.
    /// </summary>
    public int ManualLevel
    {
        get
        {
            switch (workerType)
            {
                case WorkerType.miner:
                    return Control.Instance.data.MinerInfo.ManualLevel;
                case WorkerType.smelter:
                    return Control.Instance.data.SmelterInfo.ManualLevel;
                case WorkerType.blacksmith:
                    return Control.Instance.data.BlacksmithInfo.ManualLevel;
                case WorkerType.enchanter:
                    return Control.Instance.data.EnchanterInfo.ManualLevel;
                case WorkerType.merchant:
                    return Control.Instance.data.MerchantInfo.ManualLevel;
                default:
                    Utility.Assert.Break("Worker Type not supported");
                    return 0;
            }
        }
        // Levels are stored exactly as given; this class applies no lower or upper bound.
        set
        {
            switch (workerType)
            {
                case WorkerType.miner:
                    Control.Instance.data.MinerInfo.ManualLevel = value;
                    return;
                case WorkerType.smelter:
                    Control.Instance.data.SmelterInfo.ManualLevel = value;
                    return;
                case WorkerType.blacksmith:
                    Control.Instance.data.BlacksmithInfo.ManualLevel = value;
                    return;
                case WorkerType.enchanter:
                    Control.Instance.data.EnchanterInfo.ManualLevel = value;
                    return;
                case WorkerType.merchant:
                    Control.Instance.data.MerchantInfo.ManualLevel = value;
                    return;
                default:
                    Utility.Assert.Break("Worker Type not supported");
                    return;
            }
        }
    }

    /// <summary>
    /// Routes to AutoLevel on the record that matches workerType.
    /// </summary>
    public int AutoLevel
    {
        get
        {
            switch (workerType)
            {
                case WorkerType.miner:
                    return Control.Instance.data.MinerInfo.AutoLevel;
                case WorkerType.smelter:
                    return Control.Instance.data.SmelterInfo.AutoLevel;
                case WorkerType.blacksmith:
                    return Control.Instance.data.BlacksmithInfo.AutoLevel;
                case WorkerType.enchanter:
                    return Control.Instance.data.EnchanterInfo.AutoLevel;
                case WorkerType.merchant:
                    return Control.Instance.data.MerchantInfo.AutoLevel;
                default:
                    Utility.Assert.Break("Worker Type not supported");
                    return 0;
            }
        }
        // Writes AutoLevel with no bound check, like ManualLevel.
        set
        {
            switch (workerType)
            {
                case WorkerType.miner:
                    Control.Instance.data.MinerInfo.AutoLevel = value;
                    return;
                case WorkerType.smelter:
                    Control.Instance.data.SmelterInfo.AutoLevel = value;
                    return;
                case WorkerType.blacksmith:
                    Control.Instance.data.BlacksmithInfo.AutoLevel = value;
                    return;
                case WorkerType.enchanter:
                    Control.Instance.data.EnchanterInfo.AutoLevel = value;
                    return;
                case WorkerType.merchant:
                    Control.Instance.data.MerchantInfo.AutoLevel = value;
                    return;
                default:
                    Utility.Assert.Break("Worker Type not supported");
                    return;
            }
        }
    }

    /// <summary>
    /// Routes to CriticalChanceLevel on the record that matches workerType.
    /// </summary>
    public int CriticalChanceLevel
    {
        get
        {
            switch (workerType)
            {
                case WorkerType.miner:
                    return Control.Instance.data.MinerInfo.CriticalChanceLevel;
                case WorkerType.smelter:
                    return Control.Instance.data.SmelterInfo.CriticalChanceLevel;
                case WorkerType.blacksmith:
                    return Control.Instance.data.BlacksmithInfo.CriticalChanceLevel;
                case WorkerType.enchanter:
                    return Control.Instance.data.EnchanterInfo.CriticalChanceLevel;
                case WorkerType.merchant:
                    return Control.Instance.data.MerchantInfo.CriticalChanceLevel;
                default:
                    Utility.Assert.Break("Worker Type not supported");
                    return 0;
            }
        }
        // Stored as given; any meaning as a chance is applied by whatever reads it, not here.
        set
        {
            switch (workerType)
            {
                case WorkerType.miner:
                    Control.Instance.data.MinerInfo.CriticalChanceLevel = value;
                    return;
                case WorkerType.smelter:
                    Control.Instance.data.SmelterInfo.CriticalChanceLevel = value;
                    return;
                case WorkerType.blacksmith:
                    Control.Instance.data.BlacksmithInfo.CriticalChanceLevel = value;
                    return;
                case WorkerType.enchanter:
                    Control.Instance.data.EnchanterInfo.CriticalChanceLevel = value;
                    return;
                case WorkerType.merchant:
                    Control.Instance.data.MerchantInfo.CriticalChanceLevel = value;
                    return;
                default:
                    Utility.Assert.Break("Worker Type not supported");
                    return;
            }
        }
    }

    /// <summary>
    /// Routes to CriticalPowerLevel on the record that matches workerType.
    /// </summary>
    public int CriticalPowerLevel
    {
        get
        {
            switch (workerType)
            {
                case WorkerType.miner:
                    return Control.Instance.data.MinerInfo.CriticalPowerLevel;
                case WorkerType.smelter:
                    return Control.Instance.data.SmelterInfo.CriticalPowerLevel;
                case WorkerType.blacksmith:
                    return Control.Instance.data.BlacksmithInfo.CriticalPowerLevel;
                case WorkerType.enchanter:
                    return Control.Instance.data.EnchanterInfo.CriticalPowerLevel;
                case WorkerType.merchant:
                    return Control.Instance.data.MerchantInfo.CriticalPowerLevel;
                default:
                    Utility.Assert.Break("Worker Type not supported");
                    return 0;
            }
        }
        // Stored as given, with the same unsupported-type handling as the other setters.
        set
        {
            switch (workerType)
            {
                case WorkerType.miner:
                    Control.Instance.data.MinerInfo.CriticalPowerLevel = value;
                    return;
                case WorkerType.smelter:
                    Control.Instance.data.SmelterInfo.CriticalPowerLevel = value;
                    return;
                case WorkerType.blacksmith:
                    Control.Instance.data.BlacksmithInfo.CriticalPowerLevel = value;
                    return;
                case WorkerType.enchanter:
                    Control.Instance.data.EnchanterInfo.CriticalPowerLevel = value;
                    return;
                case WorkerType.merchant:
                    Control.Instance.data.MerchantInfo.CriticalPowerLevel = value;
                    return;
                default:
                    Utility.Assert.Break("Worker Type not supported");
                    return;
            }
        }
    }

    /// <summary>
    /// Drops the Level suffix: reads and writes BasicAscensionSkillLevel on the record.
    /// </summary>
    public int BasicAscensionSkill
    {
        get
        {
            switch (workerType)
            {
                case WorkerType.miner:
                    return Control.Instance.data.MinerInfo.BasicAscensionSkillLevel;
                case WorkerType.smelter:
                    return Control.Instance.data.SmelterInfo.BasicAscensionSkillLevel;
                case WorkerType.blacksmith:
                    return Control.Instance.data.BlacksmithInfo.BasicAscensionSkillLevel;
                case WorkerType.enchanter:
                    return Control.Instance.data.EnchanterInfo.BasicAscensionSkillLevel;
                case WorkerType.merchant:
                    return Control.Instance.data.MerchantInfo.BasicAscensionSkillLevel;
                default:
                    Utility.Assert.Break("Worker Type not supported");
                    return 0;
            }
        }
        // Writes BasicAscensionSkillLevel on the record for workerType.
        set
        {
            switch (workerType)
            {
                case WorkerType.miner:
                    Control.Instance.data.MinerInfo.BasicAscensionSkillLevel = value;
                    return;
                case WorkerType.smelter:
                    Control.Instance.data.SmelterInfo.BasicAscensionSkillLevel = value;
                    return;
                case WorkerType.blacksmith:
                    Control.Instance.data.BlacksmithInfo.BasicAscensionSkillLevel = value;
                    return;
                case WorkerType.enchanter:
                    Control.Instance.data.EnchanterInfo.BasicAscensionSkillLevel = value;
                    return;
                case WorkerType.merchant:
                    Control.Instance.data.MerchantInfo.BasicAscensionSkillLevel = value;
                    return;
                default:
                    Utility.Assert.Break("Worker Type not supported");
                    return;
            }
        }
    }
    /// <summary>
    /// Maps to MidAscensionSkillLevel, with the same pattern as BasicAscensionSkill.
    /// </summary>
    public int MidAscensionSkill
    {
        get
        {
            switch (workerType)
            {
                case WorkerType.miner:
                    return Control.Instance.data.MinerInfo.MidAscensionSkillLevel;
                case WorkerType.smelter:
                    return Control.Instance.data.SmelterInfo.MidAscensionSkillLevel;
                case WorkerType.blacksmith:
                    return Control.Instance.data.BlacksmithInfo.MidAscensionSkillLevel;
                case WorkerType.enchanter:
                    return Control.Instance.data.EnchanterInfo.MidAscensionSkillLevel;
                case WorkerType.merchant:
                    return Control.Instance.data.MerchantInfo.MidAscensionSkillLevel;
                default:
                    Utility.Assert.Break("Worker Type not supported");
                    return 0;
            }
        }
        // Writes MidAscensionSkillLevel on the record for workerType.
        set
        {
            switch (workerType)
            {
                case WorkerType.miner:
                    Control.Instance.data.MinerInfo.MidAscensionSkillLevel = value;
                    return;
                case WorkerType.smelter:
                    Control.Instance.data.SmelterInfo.MidAscensionSkillLevel = value;
                    return;
                case WorkerType.blacksmith:
                    Control.Instance.data.BlacksmithInfo.MidAscensionSkillLevel = value;
                    return;
                case WorkerType.enchanter:
                    Control.Instance.data.EnchanterInfo.MidAscensionSkillLevel = value;
                    return;
                case WorkerType.merchant:
                    Control.Instance.data.MerchantInfo.MidAscensionSkillLevel = value;
                    return;
                default:
                    Utility.Assert.Break("Worker Type not supported");
                    return;
            }
        }
    }
    /// <summary>
    /// Maps to AdvancedAscensionSkillLevel on the record for workerType.
    /// </summary>
    public int AdvancedAscensionSkill
    {
        get
        {
            switch (workerType)
            {
                case WorkerType.miner:
                    return Control.Instance.data.MinerInfo.AdvancedAscensionSkillLevel;
                case WorkerType.smelter:
                    return Control.Instance.data.SmelterInfo.AdvancedAscensionSkillLevel;
                case WorkerType.blacksmith:
                    return Control.Instance.data.BlacksmithInfo.AdvancedAscensionSkillLevel;
                case WorkerType.enchanter:
                    return Control.Instance.data.EnchanterInfo.AdvancedAscensionSkillLevel;
                case WorkerType.merchant:
                    return Control.Instance.data.MerchantInfo.AdvancedAscensionSkillLevel;
                default:
                    Utility.Assert.Break("Worker Type not supported");
                    return 0;
            }
        }
        // Writes AdvancedAscensionSkillLevel, storing the value unchanged.
        set
        {
            switch (workerType)
            {
                case WorkerType.miner:
                    Control.Instance.data.MinerInfo.AdvancedAscensionSkillLevel = value;
                    return;
                case WorkerType.smelter:
                    Control.Instance.data.SmelterInfo.AdvancedAscensionSkillLevel = value;
                    return;
                case WorkerType.blacksmith:
                    Control.Instance.data.BlacksmithInfo.AdvancedAscensionSkillLevel = value;
                    return;
                case WorkerType.enchanter:
                    Control.Instance.data.EnchanterInfo.AdvancedAscensionSkillLevel = value;
                    return;
                case WorkerType.merchant:
                    Control.Instance.data.MerchantInfo.AdvancedAscensionSkillLevel = value;
                    return;
                default:
                    Utility.Assert.Break("Worker Type not supported");
                    return;
            }
        }
    }
    /// <summary>
    /// Maps to ExpertAscensionSkillLevel on the record for workerType.
    /// </summary>
    public int ExpertAscensionSkill
    {
        get
        {
            switch (workerType)
            {
                case WorkerType.miner:
                    return Control.Instance.data.MinerInfo.ExpertAscensionSkillLevel;
                case WorkerType.smelter:
                    return Control.Instance.data.SmelterInfo.ExpertAscensionSkillLevel;
                case WorkerType.blacksmith:
                    return Control.Instance.data.BlacksmithInfo.ExpertAscensionSkillLevel;
                case WorkerType.enchanter:
                    return Control.Instance.data.EnchanterInfo.ExpertAscensionSkillLevel;
                case WorkerType.merchant:
                    return Control.Instance.data.MerchantInfo.ExpertAscensionSkillLevel;
                default:
                    Utility.Assert.Break("Worker Type not supported");
                    return 0;
            }
        }
        // Writes ExpertAscensionSkillLevel, storing the value unchanged.
        set
        {
            switch (workerType)
            {
                case WorkerType.miner:
                    Control.Instance.data.MinerInfo.ExpertAscensionSkillLevel = value;
                    return;
                case WorkerType.smelter:
                    Control.Instance.data.SmelterInfo.ExpertAscensionSkillLevel = value;
                    return;
                case WorkerType.blacksmith:
                    Control.Instance.data.BlacksmithInfo.ExpertAscensionSkillLevel = value;
                    return;
                case WorkerType.enchanter:
                    Control.Instance.data.EnchanterInfo.ExpertAscensionSkillLevel = value;
                    return;
                case WorkerType.merchant:
                    Control.Instance.data.MerchantInfo.ExpertAscensionSkillLevel = value;
                    return;
                default:
                    Utility.Assert.Break("Worker Type not supported");
                    return;
            }
        }
    }

    /// <summary>
    /// Names the current selection by passing SelectionId to GetSelectionName, so the name changes
    /// as soon as SelectionId is set.
    /// </summary>
    public String SelectionName
    {
        get { return GetSelectionName(SelectionId); }
    }

    /// <summary>
    /// Accepts any id, not only the current SelectionId; StaticData does the actual lookup.
    /// </summary>
    public String GetSelectionName(int selectionId)
    {
        switch (workerType)
        {
            case WorkerType.miner:
                // Miners and smelters share the metal name lookup and differ only in the suffix.
                // For id 3, a miner gets the metal name plus " ore" and a smelter gets the same
                // name plus " bar".
                return StaticData.GetMetalName(selectionId) + " ore";
            case WorkerType.smelter:
                return StaticData.GetMetalName(selectionId) + " bar";
            case WorkerType.blacksmith:
                // Blacksmith, enchanter and merchant names come straight from their own StaticData
                // lookups, with nothing appended.
                return StaticData.GetItemName(selectionId);
            case WorkerType.enchanter:
                return StaticData.GetEnchantmentName(selectionId);
            case WorkerType.merchant:
                return StaticData.GetSellingName(selectionId);
            default:
                Utility.Assert.Break("Worker Type not supported");
                // An unsupported type yields null, so a caller that displays the result must
                // handle null.
                return null;
        }
    }

    /// <summary>
    /// Returns the per-type control singleton; these are the same five controls that
    /// Control.ResetData resets.
    /// </summary>
    public IWorkerControl WorkerControl
    {
        get
        {
            switch (workerType)
            {
                case WorkerType.miner:
                    // Each control is fetched from its Instance on every access rather than stored
                    // in the helper.
                    return MiningControl.Instance;
                case WorkerType.smelter:
                    return SmeltingControl.Instance;
                case WorkerType.blacksmith:
                    return ForgingControl.Instance;
                case WorkerType.enchanter:
                    return EnchantingControl.Instance;
                case WorkerType.merchant:
                    return SellingControl.Instance;
                default:
                    Utility.Assert.Break("Worker Type not supported");
                    // Returns null for an unsupported type after Assert.Break.
                    return null;
            }
        }
    }
}
