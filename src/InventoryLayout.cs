using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Utility;

/// <summary>
/// The inventory view: one line per stack with its name and quantity. The lines are chosen again
/// when a stack comes or goes or the display mode changes; quantities follow every frame.
/// </summary>
public class InventoryLayout : Singleton<InventoryLayout>
{
    public Transform itemLayout;
    public GameObject itemPrefab;

    List<Text> lines = new List<Text>();
    List<IItemModel> shownItems = new List<IItemModel>();

    /// <summary>
    /// Kept in the saved options.
    /// </summary>
    public InventoryDisplayModeType DisplayMode
    {
        get { return (InventoryDisplayModeType)Control.Instance.data.Options.InventoryDisplayMode; }
        set
        {
            Control.Instance.data.Options.InventoryDisplayMode = (int)value;
            Refresh();
        }
    }

    void Awake()
    {
        Inventory.Instance.itemChanged.AddListener(() => Refresh());
    }

    void OnEnable()
    {
        Refresh();
    }

    void Update()
    {
        for (int i = 0; i < shownItems.Count; i++)
        {
            ShowLine(i);
        }
    }

    /// <summary>
    /// Classic shows one line per item and enchantment: the stack with the best modifier, as
    /// Inventory.GetBestModifier gives it. HideOre leaves out ore, HideOreNBar ore and bars, and
    /// Full shows every stack.
    /// </summary>
    void Refresh()
    {
        shownItems.Clear();
        foreach (ItemModel item in Inventory.Instance)
        {
            IItemModel shown = item;
            if (DisplayMode == InventoryDisplayModeType.Classic)
            {
                shown = Inventory.Instance.GetBestModifier(item.ItemId, item.ItemType, item.EnchantmentId);
            }
            else if (item.ItemType == ItemType.Ore && DisplayMode != InventoryDisplayModeType.Full
                || item.ItemType == ItemType.Ingot && DisplayMode == InventoryDisplayModeType.HideOreNBar)
            {
                continue;
            }
            if (!shownItems.Contains(shown))
            {
                shownItems.Add(shown);
            }
        }

        // Lines are reused: line n shows the nth stack, and lines past the last stack are hidden.
        for (int i = 0; i < shownItems.Count; i++)
        {
            if (i == lines.Count)
            {
                Text line = Instantiate(itemPrefab).GetComponent<Text>();
                line.transform.SetParent(itemLayout, false);
                lines.Add(line);
            }
            lines[i].gameObject.SetActive(true);
            ShowLine(i);
        }
        for (int i = shownItems.Count; i < lines.Count; i++)
        {
            lines[i].gameObject.SetActive(false);
        }
    }

    void ShowLine(int index)
    {
        lines[index].text = string.Format("{0} x {1}", shownItems[index].Name, NiceNumber.Print(shownItems[index].Quantity));
    }
}
