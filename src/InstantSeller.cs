/*
 * Sells an item instantly for half its scaled value, zeroing its inventory count and adding the
 * value to money; the scale replaces the current selling selection's multiplier with one picked by
 * the merchant auto upgrade.
 */
using System;

public static class InstantSeller
{
    public static double GetInstantSellValue(IItemModel item)
    {
        return GetMoneyMultiplier() * item.BaseValue * item.Quantity / 2;
    }

    public static void SellItem(IItemModel item)
    {
        var value = GetInstantSellValue(item);
        Inventory.Instance[item] = 0;
        Utility.Singleton<Control>.Instance.data.GeneralInfo.Money += value;
    }

    private static double GetMoneyMultiplier()
    {
        int id;
        // Log base 16 of the upgrade power: power 256 gives 2 and id 1, power 16 gives id 0, and
        // any power from 0 up to just below 16 gives id -1.
        var loggedId = Math.Log(Upgrades.Instance[WorkerType.merchant, UpgradeType.Auto].Power, 16);
        if (loggedId <= 0)
        {
            id = -1;
        }
        else
        {
            id = (int)loggedId - 1;
        }
        // Dividing by the selection's multiplier cancels it, so below the first tier a flat 0.5
        // factor is used instead.
        if (id < 0)
            return ItemModel.GetMoneyMultiplier() / StaticData.GetSellingValueMultiplier(SellingControl.Instance.SelectionId) * 0.5;
        return ItemModel.GetMoneyMultiplier() / StaticData.GetSellingValueMultiplier(SellingControl.Instance.SelectionId) * StaticData.GetSellingValueMultiplier(id);
    }
}
