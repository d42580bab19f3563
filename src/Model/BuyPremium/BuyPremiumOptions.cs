/*
 * Describes the premium-currency purchase tiers by option index and starts purchases through the
 * Soomla store. Indices 0 to 3 pick their own tier and all others share a fifth. GetItemId and Buy
 * use the same item id for each index. GetPremiumCost looks up that id among the store's currency
 * packs and reads its market price string.
 */
using Soomla.Store;

namespace Model.BuyPremium
{    
    public static class BuyPremiumOptions
    {
        public static int GetPremiumAmount(int optionId)
        {
            // Every value outside 0 to 3, including negative ones, maps to the largest tier, which
            // Count counts as the fifth option.
            switch(optionId)
            {
                case (0) :
                    return 100;
                case (1) :
                    return 500;
                case (2) :
                    return 1000;
                case (3) :
                    return 5000;
                default :
                    return 10000;
            }
        }
        public static double GetPremiumBonus(int optionId)
        {
            // One factor per tier, falling as the tier grows; out-of-range indices get the last
            // one.
            switch(optionId)
            {
                case (0) :
                    return 1;
                case (1) :
                    return 0.8;
                case (2) :
                    return 0.75;
                case (3) :
                    return 0.6;
                default :
                    return 0.5;
            }
        }
        public static string GetPremiumCost(int optionId)
        {
            // Finds the currency pack whose ItemId matches this index and reads the price from its
            // market purchase type.
            return (StoreInfo.CurrencyPacks.Find((pack) => pack.ItemId == GetItemId(optionId)).PurchaseType as PurchaseWithMarket).GetPrice();
        }
        public static string GetItemId(int optionId)
        {
            switch(optionId)
            {
                case (0) :
                    return "i_gems_100";
                case (1) :
                    return "i_gems_500";
                case (2) :
                    return "i_gems_1000";
                case (3) :
                    return "i_gems_5000";
                default :
                    return "i_gems_10000";
            }
        }
        public static int Count
        {
            get { return 5; }
        }
        public static void Buy(int optionId)
        {
            // The ids repeat those in GetItemId, so a change to one list must be made in both.
            switch(optionId)
            {
                case (0) :
                    StoreInventory.BuyItem("i_gems_100");
                    break;
                case (1) :
                    StoreInventory.BuyItem("i_gems_500");
                    break;
                case (2) :
                    StoreInventory.BuyItem("i_gems_1000");
                    break;
                case (3) :
                    StoreInventory.BuyItem("i_gems_5000");
                    break;
                default :
                    StoreInventory.BuyItem("i_gems_10000");
                    break;
            }
        }
    }
}
