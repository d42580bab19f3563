// Stand-in for the Soomla store plug-in (billing): the catalogue types, the store events, the
// store start-up and an inventory of item balances. There is no market behind it: every purchase
// the game starts is answered unpaid (cancelled). Only the members the game calls are here, plus
// one method for tests (StoreInventory.CompleteMarketPurchase).

using System;
using System.Collections.Generic;
using System.Globalization;

namespace Soomla.Store
{
    /// <summary>
    /// Base of every store entity: carries the display name.
    /// </summary>
    public abstract class SoomlaEntity<T>
    {
        protected SoomlaEntity(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// A store item, known by its item id.
    /// </summary>
    public abstract class VirtualItem : SoomlaEntity<VirtualItem>
    {
        // The description is taken by the constructors but never read by the game, so it is not kept.
        protected VirtualItem(string name, string description, string itemId)
            : base(name)
        {
            ItemId = itemId;
        }

        public string ItemId { get; }
    }

    /// <summary>
    /// An item that is bought, with the way it is paid for.
    /// </summary>
    public abstract class PurchasableVirtualItem : VirtualItem
    {
        protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId)
        {
            PurchaseType = purchaseType;
        }

        public PurchaseType PurchaseType { get; }
    }

    /// <summary>
    /// A currency (the game has one: gems). Its balance is kept by StoreInventory.
    /// </summary>
    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId)
            : base(name, description, itemId)
        {
        }
    }

    /// <summary>
    /// A pack that adds CurrencyAmount of one currency when bought.
    /// </summary>
    public class VirtualCurrencyPack : PurchasableVirtualItem
    {
        public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType)
        {
            CurrencyAmount = currencyAmount;
            CurrencyItemId = currencyItemId;
        }

        public int CurrencyAmount { get; }

        // Item id of the currency the pack adds to; used only inside the stand-in.
        internal string CurrencyItemId { get; }
    }

    /// <summary>
    /// A good. The game sells none; the good types only appear in event signatures.
    /// </summary>
    public abstract class VirtualGood : PurchasableVirtualItem
    {
        protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType)
        {
        }
    }

    public abstract class EquippableVG : VirtualGood
    {
        protected EquippableVG(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType)
        {
        }
    }

    public abstract class UpgradeVG : VirtualGood
    {
        protected UpgradeVG(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType)
        {
        }
    }

    /// <summary>
    /// A group of items. The game never reads a category back, so nothing is kept.
    /// </summary>
    public class VirtualCategory
    {
        public VirtualCategory(string name, List<string> itemIds)
        {
        }
    }

    /// <summary>
    /// How an item is paid for.
    /// </summary>
    public abstract class PurchaseType
    {
        public abstract string GetPrice();
    }

    /// <summary>
    /// Paid with real money through the platform's market.
    /// </summary>
    public class PurchaseWithMarket : PurchaseType
    {
        private readonly double price;

        // The product id is not kept: there is no market to send it to.
        public PurchaseWithMarket(string productId, double price)
        {
            this.price = price;
        }

        /// <summary>
        /// The price in dollars with two decimals, e.g. "$0.99".
        /// </summary>
        public override string GetPrice()
        {
            return string.Format(CultureInfo.InvariantCulture, "${0:0.00}", price);
        }
    }

    /// <summary>
    /// The catalogue the game hands to SoomlaStore.Initialize.
    /// </summary>
    public interface IStoreAssets
    {
        int GetVersion();

        VirtualCurrency[] GetCurrencies();

        VirtualGood[] GetGoods();

        VirtualCurrencyPack[] GetCurrencyPacks();

        VirtualCategory[] GetCategories();
    }

    /// <summary>
    /// Store events. The stand-in raises OnSoomlaStoreInitialized, OnMarketPurchaseStarted,
    /// OnMarketPurchaseCancelled, OnMarketPurchase and OnCurrencyBalanceChanged; the others are
    /// never raised by it.
    /// </summary>
    public static class StoreEvents
    {
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
        public static Action<PurchasableVirtualItem> OnMarketRefund;
        public static Action<PurchasableVirtualItem, string> OnItemPurchased;
        public static Action<EquippableVG> OnGoodEquipped;
        public static Action<EquippableVG> OnGoodUnEquipped;
        public static Action<VirtualGood, UpgradeVG> OnGoodUpgrade;
        public static Action OnBillingSupported;
        public static Action OnBillingNotSupported;
        public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
        public static Action<PurchasableVirtualItem> OnItemPurchaseStarted;
        public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
        public static Action<VirtualGood, int, int> OnGoodBalanceChanged;
        public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
        public static Action OnRestoreTransactionsStarted;
        public static Action<bool> OnRestoreTransactionsFinished;
        public static Action OnSoomlaStoreInitialized;
        public static Action<int> OnUnexpectedStoreError;
        public static Action OnIabServiceStarted;
        public static Action OnIabServiceStopped;
    }

    /// <summary>
    /// The loaded catalogue: empty until SoomlaStore.Initialize is called.
    /// </summary>
    public static class StoreInfo
    {
        public static List<VirtualCurrency> Currencies { get; } = new List<VirtualCurrency>();

        public static List<VirtualCurrencyPack> CurrencyPacks { get; } = new List<VirtualCurrencyPack>();
    }

    public static class SoomlaStore
    {
        /// <summary>
        /// Loads the currencies and currency packs of the assets into StoreInfo (replacing what
        /// was there), then raises OnSoomlaStoreInitialized. Balances are left as they are.
        /// </summary>
        public static bool Initialize(IStoreAssets storeAssets)
        {
            StoreInfo.Currencies.Clear();
            StoreInfo.Currencies.AddRange(storeAssets.GetCurrencies());
            StoreInfo.CurrencyPacks.Clear();
            StoreInfo.CurrencyPacks.AddRange(storeAssets.GetCurrencyPacks());

            StoreEvents.OnSoomlaStoreInitialized?.Invoke();
            return true;
        }
    }

    /// <summary>
    /// Item balances, kept per item id in memory.
    /// </summary>
    public static class StoreInventory
    {
        private static readonly Dictionary<string, int> balances = new Dictionary<string, int>();

        /// <summary>
        /// The balance of the item, 0 when the item has none.
        /// </summary>
        public static int GetItemBalance(string itemId)
        {
            int balance;
            if (balances.TryGetValue(itemId, out balance))
            {
                return balance;
            }
            return 0;
        }

        /// <summary>
        /// Lowers the balance of the item by amount. When the item is a known currency,
        /// OnCurrencyBalanceChanged is raised with the new balance and -amount.
        /// </summary>
        public static void TakeItem(string itemId, int amount)
        {
            int newBalance = GetItemBalance(itemId) - amount;
            balances[itemId] = newBalance;

            VirtualCurrency currency = FindCurrency(itemId);
            if (currency != null)
            {
                StoreEvents.OnCurrencyBalanceChanged?.Invoke(currency, newBalance, -amount);
            }
        }

        /// <summary>
        /// Starts a market purchase of a currency pack. There is no market, so the purchase is
        /// always answered unpaid: OnMarketPurchaseStarted, then OnMarketPurchaseCancelled.
        /// Throws when no pack has this item id.
        /// </summary>
        public static void BuyItem(string itemId)
        {
            VirtualCurrencyPack pack = FindPack(itemId);

            UnityEngine.Debug.Log("Soomla stand-in: market purchase started: " + itemId);
            StoreEvents.OnMarketPurchaseStarted?.Invoke(pack);

            UnityEngine.Debug.Log("Soomla stand-in: market purchase cancelled (no market): " + itemId);
            StoreEvents.OnMarketPurchaseCancelled?.Invoke(pack);
        }

        /// <summary>
        /// For tests only: only a test's own call may use this; the stand-in otherwise answers
        /// every purchase unpaid. Completes a paid purchase of the pack: adds its CurrencyAmount
        /// to its currency's balance, raises OnMarketPurchase, then OnCurrencyBalanceChanged
        /// (when the currency is known). Throws when no pack has this item id.
        /// </summary>
        public static void CompleteMarketPurchase(string itemId)
        {
            VirtualCurrencyPack pack = FindPack(itemId);

            int newBalance = GetItemBalance(pack.CurrencyItemId) + pack.CurrencyAmount;
            balances[pack.CurrencyItemId] = newBalance;

            UnityEngine.Debug.Log("Soomla stand-in: market purchase completed (test): " + itemId);
            StoreEvents.OnMarketPurchase?.Invoke(pack, "", new Dictionary<string, string>());

            VirtualCurrency currency = FindCurrency(pack.CurrencyItemId);
            if (currency != null)
            {
                StoreEvents.OnCurrencyBalanceChanged?.Invoke(currency, newBalance, pack.CurrencyAmount);
            }
        }

        private static VirtualCurrencyPack FindPack(string itemId)
        {
            VirtualCurrencyPack pack = StoreInfo.CurrencyPacks.Find((p) => p.ItemId == itemId);
            if (pack == null)
            {
                throw new KeyNotFoundException("No currency pack with item id '" + itemId + "' in the store.");
            }
            return pack;
        }

        private static VirtualCurrency FindCurrency(string itemId)
        {
            return StoreInfo.Currencies.Find((c) => c.ItemId == itemId);
        }
    }
}
