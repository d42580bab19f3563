using System;

/// <summary>
/// Balance tables: short name lists and one formula per value, so that every id from 0 up has an
/// answer. Five item ids share one metal, and the fifth of each metal is the mail. Each tier costs
/// more work and pays more than the one before; the first tier takes one click at the starting
/// click power of 3.
/// </summary>
public static class StaticData
{
    static readonly string[] metalNames = { "Copper", "Tin", "Iron", "Silver", "Gold", "Platinum", "Mithril", "Orichalcum", "Adamantite", "Titanium" };
    static readonly string[] itemTypeNames = { "Dagger", "Sword", "Helmet", "Shield", "Mail" };
    static readonly string[] enchantmentNames = { "Strength", "Agility", "Fire", "Ice", "Lightning", "Light", "Shadow", "Dragon" };
    static readonly string[] sellingNames = { "Street Stall", "Village Market", "Town Shop", "City Store", "Guild Hall", "Harbor Trade", "Noble Quarter", "Royal Court", "Foreign Embassy", "Imperial Palace" };

    /// <summary>
    /// Past the end of a list the names start over with a rank, e.g. "Copper 2".
    /// </summary>
    static string GetName(string[] names, int id)
    {
        if (id < names.Length)
        {
            return names[id];
        }
        return string.Format("{0} {1}", names[id % names.Length], id / names.Length + 1);
    }

    public static string GetMetalName(int metalId)
    {
        return GetName(metalNames, metalId);
    }

    public static double GetOreValue(int metalId)
    {
        return Math.Pow(4, metalId);
    }

    public static double GetOreWorkCost(int metalId)
    {
        return 3 * Math.Pow(3, metalId);
    }

    public static double GetIngotValue(int metalId)
    {
        return GetIngotRequirement(metalId) * GetOreValue(metalId) * 1.5;
    }

    public static double GetIngotWorkCost(int metalId)
    {
        return 3 * Math.Pow(3, metalId);
    }

    /// <summary>
    /// Ores per bar.
    /// </summary>
    public static int GetIngotRequirement(int metalId)
    {
        return 2;
    }

    public static int GetMetalIdFromItemId(int itemId)
    {
        return itemId / 5;
    }

    public static string GetItemName(int itemId)
    {
        return string.Format("{0} {1}", GetMetalName(GetMetalIdFromItemId(itemId)), GetItemTypeName(itemId));
    }

    public static string GetItemTypeName(int itemId)
    {
        return itemTypeNames[itemId % 5];
    }

    public static double GetItemValue(int itemId)
    {
        return 5 * Math.Pow(4, GetMetalIdFromItemId(itemId)) * (1 + 0.5 * (itemId % 5));
    }

    public static double GetItemWorkCost(int itemId)
    {
        return 3 * Math.Pow(3, GetMetalIdFromItemId(itemId)) * (1 + 0.25 * (itemId % 5));
    }

    /// <summary>
    /// Bars per item: one for a dagger up to five for a mail.
    /// </summary>
    public static int GetItemRequirement(int itemId)
    {
        return 1 + itemId % 5;
    }

    public static string GetEnchantmentName(int enchantmentId)
    {
        return GetName(enchantmentNames, enchantmentId);
    }

    public static double GetEnchantmentWorkCost(int enchantmentId)
    {
        return 3 * Math.Pow(2, enchantmentId);
    }

    /// <summary>
    /// The enchantment's own multiplier plus the bonus, e.g. 1.5 for the first one without bonus.
    /// </summary>
    public static double GetEnchantmentValueMultiplier(int enchantmentId, int bonus)
    {
        return 1 + 0.5 * (enchantmentId + 1) + bonus;
    }

    public static string GetSellingName(int sellingId)
    {
        return GetName(sellingNames, sellingId);
    }

    public static double GetSellingWorkCost(int sellingId)
    {
        return 3 * Math.Pow(2, sellingId);
    }

    public static double GetSellingValueMultiplier(int sellingId)
    {
        return 1 + 0.25 * sellingId;
    }

    /// <summary>
    /// Number of selling places; the merchant unlocks no selection past it.
    /// </summary>
    public static int GetMaxSellingId()
    {
        return sellingNames.Length;
    }

    /// <summary>
    /// The Critical Rate upgrade's power, so the rate used is the one its text shows.
    /// </summary>
    public static double GetCriticalChance(int level)
    {
        return UpgradePowerComposite.GetValue(WorkerType.miner, UpgradeType.CriticalRate, level);
    }

    /// <summary>
    /// The Critical Power upgrade's power, so the power used is the one its text shows.
    /// </summary>
    public static int GetCriticalPower(int level)
    {
        return (int)UpgradePowerComposite.GetValue(WorkerType.miner, UpgradeType.CriticalPower, level);
    }
}
