/*
 * Represents one inventory stack for display and sorting: its four ids form the data dictionary
 * key, its quantity goes through the entry taken from that dictionary, and its name and sell value
 * come from static tables. The constructor sets the ids, derives type, name and value in that
 * order, links the data entry and subscribes to five game events, each of which recomputes the
 * value. Dispose removes those same delegate instances, so a model dropped from a list must be
 * disposed or it keeps listening.
 */
using System;
using Data;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[Serializable]
public class ItemModel : IDisposable, IItemModel, IComparable<ItemModel>, IEquatable<ItemModel>
{
    public ItemModel(int itemId, ItemType typeId, int enchantmentId, int modifier, long quantity = 0)
    {
        ItemKeyData itemKey = CreateItemKey(itemId, typeId, enchantmentId, modifier);

        ItemId = itemId;
        EnchantmentId = enchantmentId;
        TypeId = (int)typeId;
        Modifier = modifier;

        // Name and value both branch on ItemType, so it must be derived from TypeId first.
        RefreshItemType();
        RefreshName();
        RefreshValue();

        try
        {
            // The entry must already be in the data dictionary; if the lookup throws, the assert
            // call runs and linkedItem stays unset.
            linkedItem = Control.Instance.data.Inventory[itemKey];
        }
        catch (Exception)
        {
            Utility.Assert.Break("Trying to add a item model that is not in the data");
        }

        // Delegates are kept in fields so Dispose can pass the same instances to RemoveListener.
        achievementChangedDelegate = () =>
        {
            OnAchievementChanged();
        };

        ascensionChangedDelegate = () =>
        {
            OnAscensionChanged();
        };
        
        sellingSelectionChangedDelegate = () => 
        {
            OnSellingSelectionChanged();
        };

        merchantBargainChangedDelegate = () =>
        {
            OnMerchantBargainChanged();
        };

        ascensionSkillAppliedDelegate = () =>
        {
            OnAscensionChanged();
        };

        Achievements.Instance.AchievementsChanged.AddListener(achievementChangedDelegate);
        Ascension.Instance.AscensionChanged.AddListener(ascensionChangedDelegate);
        SellingControl.Instance.SelectionChanged.AddListener(sellingSelectionChangedDelegate);
        Upgrades.Instance[WorkerType.merchant, UpgradeType.CriticalPower].UpgradeChanged.AddListener(merchantBargainChangedDelegate);
        AscensionSkills.Instance.AscensionSkillApplied.AddListener(ascensionSkillAppliedDelegate);
    }

    //IItemModel
    public int ItemId { get; private set; }
    public int EnchantmentId { get; private set; }
    public int TypeId { get; private set; }
    public int Modifier { get; private set; }

    private ItemDataData linkedItem;
    /// <summary>
    /// Goes through linkedItem; setting it here raises no Inventory.itemChanged.
    /// </summary>
    public long Quantity
    {
        get
        {
            return linkedItem.Quantity;
        }
        set
        {
            linkedItem.Quantity = value;
        }
    }

    //Item Type
    public ItemType ItemType { get; private set; }
    private void RefreshItemType()
    {
        ItemType = (ItemType)TypeId;
    }

    //Name
    public string Name { get; private set; }
    private void RefreshName()
    {        
        if (ItemType == ItemType.Ore)
        {
            Name = string.Format("{0} ore", StaticData.GetMetalName(ItemId));
        }
        else if(ItemType == ItemType.Ingot)
        {
            Name = string.Format("{0} bar", StaticData.GetMetalName(ItemId));
        }
        else if (ItemType == ItemType.Equipment && EnchantmentId == -1)
        {
            Name = string.Format("{0}", StaticData.GetItemName(ItemId));
        }
        else if (ItemType == ItemType.Equipment && EnchantmentId >= 0)
        {
            Name = string.Format("{0} of {1}", StaticData.GetItemName(ItemId), StaticData.GetEnchantmentName(EnchantmentId));
        }
        else if (ItemType == ItemType.Crystal)
        {
            // Crystals are numbered from zero, so ItemId 0 shows as Crystal +1.
            Name = string.Format("Crystal +{0}", ItemId + 1);
        }
        else
        {
            Utility.Assert.Break("Item type not supported");
        }

        // Crystal names already carry their level, so only other types get the suffix, for example
        // equipment with modifier 2 gets " +2".
        if (Modifier > 0 && ItemType != ItemType.Crystal)
        {
            Name = string.Format("{0} +{1}", Name, Modifier);
        }
    }

    //Cost
    public double BaseValue { get; private set; }
    private void RefreshBaseValue()
    {
        if (ItemType == ItemType.Ore)
        {
            BaseValue = StaticData.GetOreValue(ItemId);
        }
        else if (ItemType == ItemType.Ingot)
        {
            BaseValue = StaticData.GetIngotValue(ItemId);
        }
        else if (ItemType == ItemType.Equipment && EnchantmentId == -1)
        {
            BaseValue = StaticData.GetItemValue(ItemId);
        }
        else if (ItemType == ItemType.Equipment && EnchantmentId >= 0)
        {
            // The plain item value is scaled by an enchantment multiplier that also takes the
            // enchanter advanced skill power, cast to int.
            BaseValue = StaticData.GetItemValue(ItemId) * StaticData.GetEnchantmentValueMultiplier(EnchantmentId, (int)AscensionSkills.Instance[WorkerType.enchanter, AscensionSkillType.Advanced].Power);
        }
        else if (ItemType == ItemType.Crystal)
        {
            // Modifier / 5 is integer division, so modifiers 0 to 4 give a factor of 1 and 5 to 9
            // give 2; the item table is read at ItemId * 5.
            BaseValue = StaticData.GetItemValue(ItemId * 5) * StaticData.GetEnchantmentValueMultiplier(ItemId, 0) * (1 + Modifier / 5) * (1.0 + AscensionSkills.Instance[WorkerType.miner, AscensionSkillType.Mid].Power);
        }
        else
        {
            Utility.Assert.Break("Item type not supported");
        }

        // Equipment whose ItemId leaves remainder 4 modulo 5, such as 4 or 9, gets the blacksmith
        // mid skill bonus.
        if(ItemType == ItemType.Equipment && ItemId % 5 == 4)
        {
            BaseValue = BaseValue * (1.0 + AscensionSkills.Instance[WorkerType.blacksmith, AscensionSkillType.Mid].Power);
        }

        if (Modifier > 0 && ItemType != ItemType.Crystal)
        {
            // Each modifier level adds ten percent: modifier 3 multiplies by 1.3.
            BaseValue = BaseValue * (1.0 + Modifier / 10.0);
        }
    }

    //Money
    public double Value { get; private set; }
    /// <summary>
    /// Recomputed only on construction and when a subscribed event fires, so Value can lag behind
    /// changes from anything else.
    /// </summary>
    private void RefreshValue()
    {
        RefreshBaseValue();
        
        Value = BaseValue;
        Value = Value * GetMoneyMultiplier();
    }

    public void Dispose()
    {
        Achievements.Instance.AchievementsChanged.RemoveListener(achievementChangedDelegate);
        Ascension.Instance.AscensionChanged.RemoveListener(ascensionChangedDelegate);
        SellingControl.Instance.SelectionChanged.RemoveListener(sellingSelectionChangedDelegate);
        Upgrades.Instance[WorkerType.merchant, UpgradeType.CriticalPower].UpgradeChanged.RemoveListener(merchantBargainChangedDelegate);
        AscensionSkills.Instance.AscensionSkillApplied.RemoveListener(ascensionSkillAppliedDelegate);
    }

    UnityAction achievementChangedDelegate;
    UnityAction ascensionChangedDelegate;
    UnityAction sellingSelectionChangedDelegate;
    UnityAction merchantBargainChangedDelegate;
    UnityAction ascensionSkillAppliedDelegate;

    public void OnAchievementChanged()
    {
        RefreshValue();
    }

    public void OnAscensionChanged()
    {
        RefreshValue();
    }

    public void OnSellingSelectionChanged()
    {
        RefreshValue();
    }

    public void OnMerchantBargainChanged()
    {
        RefreshValue();
    }

    /// <summary>
    /// Orders by ItemType ascending; within a type, unenchanted items (enchantment -1) come before
    /// enchanted ones. Unenchanted equipment then sorts by Modifier ascending, everything else by
    /// Value descending, and remaining ties by Name.
    /// </summary>
    public int CompareTo(ItemModel other)
    {
        if (ItemType > other.ItemType)
        {
            return 1;
        }
        else if (ItemType < other.ItemType)
        {
            return -1;
        }
        else if (EnchantmentId == -1 && EnchantmentId < other.EnchantmentId)
        {
            return -1;
        }
        else if (EnchantmentId > other.EnchantmentId && other.EnchantmentId == -1)
        {
            return 1;
        }
        else if (ItemType == ItemType.Equipment && EnchantmentId == -1)
        {
            return Modifier.CompareTo(other.Modifier);
        }
        else if (Value > other.Value)
        {
            return -1;
        }
        else if (Value < other.Value)
        {
            return 1;
        }

        return Name.CompareTo(other.Name);
    }

    public override bool Equals(object other)
    {
        return Equals(other as ItemModel);
    }

    public bool Equals(ItemModel other)
    {
        // Equality and the hash both come from the linked data entry, not from the four ids.
        return other != null && linkedItem.Equals(other.linkedItem);
    }

    public override int GetHashCode()
    {
        return linkedItem.GetHashCode();
    }

    public static ItemKeyData CreateItemKey(int itemId, ItemType typeId, int enchantmentId, int modifier)
    {
        return new ItemKeyData(itemId, (int)typeId, enchantmentId, modifier);
    }

    public static ItemDataData CreateItemData(long quantity)
    {
        return new ItemDataData(){Quantity = quantity};
    }

    public static double GetMoneyMultiplier()
    {
        // Product of five factors: ten percent per achievement total level, ten percent per
        // ascension level, the selected selling option's multiplier, the merchant critical power
        // as a percent, and the premium multiplier. For example total level 5 and ascension level
        // 2 give 1.5 × 1.2 = 1.8 before the other three factors.
        return (1.0 + Achievements.Instance.TotalLevel / 10.0) * (1.0 + Ascension.Instance.Level / 10.0) * StaticData.GetSellingValueMultiplier(SellingControl.Instance.SelectionId) * (1.0 + Upgrades.Instance[WorkerType.merchant, UpgradeType.CriticalPower].Power / 100.0) * Control.Instance.data.GeneralInfo.PremiumMultiplier;
    }
}
