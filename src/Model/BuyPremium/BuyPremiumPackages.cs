/*
 * Declares the gem store catalog for the Soomla store: one gem currency, five gem packs sold
 * through the platform market, and a single empty category. Static fields build the catalog
 * objects, and the interface methods hand them to the store as arrays. Each pack ties an internal
 * item id to a market product id and a platform-dependent price.
 */
using System.Collections.Generic;
using Soomla.Store;
using UnityEngine;

namespace Model.BuyPremium
{
    public class BuyPremiumPackages : IStoreAssets
    {
        // consts for google
        //it is a static response file and will not do any returns to google. Responses are as follows.
        public const string ANDROID_TEST_REFUNDED = "android.test.refunded";
        public const string ANDROID_TEST_CANCELED = "android.test.canceled";
        public const string ANDROID_TEST_PURCHASED = "android.test.purchased";
        public const string ANDROID_TEST_UNAVAILABLE = "android.test.item_unavailable";

        // Gems IDs
        public const string GEMS_CURRENCY_ITEM_ID = "currency_gems";
        /// <summary>
        /// Item ids name the currency and packs inside the store's own economy, while the product
        /// ids below are what PurchaseWithMarket sends to the platform market; the two sets differ
        /// only by the i_ prefix.
        /// </summary>
        public const string GEMS_100_ITEM_ID = "i_gems_100";
        public const string GEMS_500_ITEM_ID = "i_gems_500";
        public const string GEMS_1000_ITEM_ID = "i_gems_1000";
        public const string GEMS_5000_ITEM_ID = "i_gems_5000";
        public const string GEMS_10000_ITEM_ID = "i_gems_10000";

        // production product ids
        public const string GEMS_100_PRODUCT_ID = "gems_100";
        public const string GEMS_500_PRODUCT_ID = "gems_500";
        public const string GEMS_1000_PRODUCT_ID = "gems_1000";
        public const string GEMS_5000_PRODUCT_ID = "gems_5000";
        public const string GEMS_10000_PRODUCT_ID = "gems_10000";

        /// <summary>
        /// The category lists no item ids, so it groups nothing.
        /// </summary>
        public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
            "General", new List<string>()
        );

        /// <summary>
        /// Gem currency with an empty description; every pack credits it through
        /// GEMS_CURRENCY_ITEM_ID.
        /// </summary>
        public static VirtualCurrency GEMS_CURRENCY = new VirtualCurrency(
            "Gems",
            string.Empty,
            GEMS_CURRENCY_ITEM_ID
        );
        /// <summary>
        /// Arguments run name, description, item id, number of gems granted, currency item id, and
        /// the market purchase with its product id and price.
        /// </summary>
        public static VirtualCurrencyPack GEMS_100_PACK = new VirtualCurrencyPack(
            "100 Gems",
            "100 Gems",
            GEMS_100_ITEM_ID,
            100,
            GEMS_CURRENCY_ITEM_ID,
            new PurchaseWithMarket(GEMS_100_PRODUCT_ID, Price100)
        );
        public static VirtualCurrencyPack GEMS_500_PACK = new VirtualCurrencyPack(
            "500 Gems",
            "500 Gems",
            GEMS_500_ITEM_ID,
            500,
            GEMS_CURRENCY_ITEM_ID,
            new PurchaseWithMarket(GEMS_500_PRODUCT_ID, Price500)
        );
        public static VirtualCurrencyPack GEMS_1000_PACK = new VirtualCurrencyPack(
            "1000 Gems",
            "1000 Gems",
            GEMS_1000_ITEM_ID,
            1000,
            GEMS_CURRENCY_ITEM_ID,
            new PurchaseWithMarket(GEMS_1000_PRODUCT_ID, Price1000)
        );
        public static VirtualCurrencyPack GEMS_5000_PACK = new VirtualCurrencyPack(
            "5000 Gems",
            "5000 Gems",
            GEMS_5000_ITEM_ID,
            5000,
            GEMS_CURRENCY_ITEM_ID,
            new PurchaseWithMarket(GEMS_5000_PRODUCT_ID, Price5000)
        );
        public static VirtualCurrencyPack GEMS_10000_PACK = new VirtualCurrencyPack(
            "10000 Gems",
            "10000 Gems",
            GEMS_10000_ITEM_ID,
            10000,
            GEMS_CURRENCY_ITEM_ID,
            new PurchaseWithMarket(GEMS_10000_PRODUCT_ID, Price10000)
        );

        /// <summary>
        /// Read when the static pack fields are initialized, so each price is set once by the
        /// platform at that moment. Android gets round prices and other platforms .99 prices,
        /// except the 1000 pack, which costs 7.50 on Android against 7.99 elsewhere.
        /// </summary>
        private static double Price100
        {
            get
            {
                return Application.platform == RuntimePlatform.Android ? 1.00 : 0.99;
            }
        }

        private static double Price500
        {
            get
            {
                return Application.platform == RuntimePlatform.Android ? 4.00 : 3.99;
            }
        }

        private static double Price1000
        {
            get
            {
                return Application.platform == RuntimePlatform.Android ? 7.50 : 7.99;
            }
        }

        private static double Price5000
        {
            get
            {
                return Application.platform == RuntimePlatform.Android ? 30.00 : 29.99;
            }
        }

        private static double Price10000
        {
            get
            {
                return Application.platform == RuntimePlatform.Android ? 50.00 : 49.99;
            }
        }

        /// <summary>
        /// Catalog version handed to the store; the store library expects it to be raised whenever
        /// the assets change.
        /// </summary>
        public int GetVersion()
        {
            return 1;
        }

        public VirtualCurrency[] GetCurrencies()
        {
            return new[] { GEMS_CURRENCY };
        }

        /// <summary>
        /// No virtual goods are sold, only currency packs.
        /// </summary>
        public VirtualGood[] GetGoods()
        {
            return new VirtualGood[] { };
        }

        /// <summary>
        /// Packs are returned smallest to largest.
        /// </summary>
        public VirtualCurrencyPack[] GetCurrencyPacks()
        {
            return new[] { GEMS_100_PACK, GEMS_500_PACK, GEMS_1000_PACK, GEMS_5000_PACK, GEMS_10000_PACK };
        }

        public VirtualCategory[] GetCategories()
        {
            return new[] { GENERAL_CATEGORY };
        }
    }
}
