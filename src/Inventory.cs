/*
 * Keeps the player's item stacks in two forms that are updated together: the quantity dictionary
 * held in Control.Instance.data, and a sorted list of ItemModel objects built from it for display
 * and queries. Changes go through the indexers, ReloadData or Reset, which add or drop entries in
 * both, dispose models they remove and raise itemChanged. Because each ItemModel looks up its
 * dictionary entry when constructed, the entry has to exist before its model is built. The GetBest
 * queries read only the model list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Data;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class Inventory
{
    /// <summary>
    /// Rebuilt from the dictionary by ReloadData and resorted through ItemModel.CompareTo after
    /// every add or removal.
    /// </summary>
    [SerializeField]
    private List<ItemModel> publicInventory = new List<ItemModel>();
    
    public Inventory()
    {     
    }

    private static Inventory instance = new Inventory();
    public static Inventory Instance { get { return instance; } }

    /// <summary>
    /// Read through Control.Instance on every access, so it follows whichever data object is
    /// current; the model list only catches up when ReloadData runs.
    /// </summary>
    private SDictionary_ItemKeyData_ItemDataData privateInventory { get { return Control.Instance.data.Inventory; } }

    public long this[int itemId, ItemType itemType, int enchantmentId, int modifier]
    {
        get
        {
            // Any exception from the key lookup, such as a missing entry, reads as a quantity of
            // zero.
            try
            {
                return privateInventory[ItemModel.CreateItemKey(itemId, itemType, enchantmentId, modifier)].Quantity;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        // An existing key has its quantity written in place. A missing key with a positive value
        // creates both the dictionary entry and its model, and a value of zero or less removes
        // both. Only adds and removals raise itemChanged, not a new quantity on an existing stack.
        set
        {
            bool invoke = false;
            try
            {
                privateInventory[ItemModel.CreateItemKey(itemId, itemType, enchantmentId, modifier)].Quantity = value;
            }
            catch (Exception)
            {
                if (value > 0)
                {
                    // The entry is added before the model is built, because the ItemModel
                    // constructor looks it up in the data dictionary.
                    privateInventory.Add(ItemModel.CreateItemKey(itemId, itemType, enchantmentId, modifier), ItemModel.CreateItemData(value));
                    publicInventory.Add(new ItemModel(itemId, itemType, enchantmentId, modifier, value));
                    publicInventory.Sort();
                    invoke = true;
                }
            }
            // An existing key is first written with the non-positive value and then removed, so
            // setting a stack of 3 to 0 disposes its model and drops the key.
            if (value <= 0)
            {
                int index = publicInventory.FindIndex(item => item.ItemId == itemId && item.ItemType == itemType && item.EnchantmentId == enchantmentId && item.Modifier == modifier);
                // An item that is not in the inventory has nothing to remove.
                if (index < 0)
                {
                    return;
                }
                publicInventory[index].Dispose();
                publicInventory.RemoveAt(index);
                privateInventory.Remove(ItemModel.CreateItemKey(itemId, itemType, enchantmentId, modifier));
                publicInventory.Sort();
                invoke = true;
            }
            if (invoke)
            {
                itemChanged.Invoke();
            }
        }
    }

    public long this[IItemModel item]
    {
        get
        {
            return this[item.ItemId, item.ItemType, item.EnchantmentId, item.Modifier];
        }

        set
        {
            this[item.ItemId, item.ItemType, item.EnchantmentId, item.Modifier] = value;
        }
    }

    public void ReloadData()
    {
        // The old models are disposed first, so they stop listening for value events.
        foreach (ItemModel item in publicInventory)
        {
            item.Dispose();
        }
        publicInventory.Clear();

        foreach (KeyValuePair<Data.ItemKeyData, Data.ItemDataData> item in privateInventory)
        {
            publicInventory.Add(new ItemModel(item.Key.ItemId, (ItemType)item.Key.TypeId, item.Key.EnchantmentId, item.Key.Modifier, item.Value.Quantity));
        }

        publicInventory.Sort();
        itemChanged.Invoke();
    }

    public IEnumerator<ItemModel> GetEnumerator()
    {
        return publicInventory.GetEnumerator();
    }

    /// <summary>
    /// Picks the highest-modifier stack of the given item and enchantment; First throws when
    /// nothing matches, which comes back as null.
    /// </summary>
    public IItemModel GetBestModifier(int itemId, ItemType itemType, int enchantmentId)
    {
        try
        {
            return publicInventory.Where(item => item.ItemId == itemId && item.ItemType == itemType && item.EnchantmentId == enchantmentId).OrderByDescending(item => item.Modifier).First();
        }
        catch (Exception)
        {
            return null;
        }
    }

    public IItemModel GetBestUnenchantedEquipment()
    {
        try
        {
            // Enchantment id -1 marks unenchanted equipment; ties on Value go to the higher
            // modifier.
            return publicInventory.Where(item => item.ItemType == ItemType.Equipment && item.EnchantmentId == -1).OrderByDescending(item => item.Value).ThenByDescending(item => item.Modifier).First();
        }
        catch (Exception)
        {
            return null;
        }
    }

    public IItemModel GetBestEnchantedEquipment()
    {
        try
        {
            // Crystals compete with enchanted equipment here, ranked by Value alone.
            return publicInventory.Where(item => (item.ItemType == ItemType.Equipment && item.EnchantmentId >= 0) || item.ItemType == ItemType.Crystal).OrderByDescending(item => item.Value).First();
        }
        catch (Exception)
        {
            return null;
        }
    }

    public UnityEvent itemChanged = new UnityEvent();

    /// <summary>
    /// Clears the stored dictionary as well as the model list, whereas ReloadData only rebuilds the
    /// list from it.
    /// </summary>
    public void Reset()
    {
        foreach (ItemModel item in publicInventory)
        {
            item.Dispose();
        }
        publicInventory.Clear();
        privateInventory.Clear();
        itemChanged.Invoke();
    }
}
