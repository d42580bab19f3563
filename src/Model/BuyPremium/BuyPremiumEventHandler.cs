/*
 * Connects the Soomla store to the game. Initialize subscribes this singleton's handlers to
 * StoreEvents and then initializes SoomlaStore with BuyPremiumPackages. On each currency balance
 * change, currency credited in the store inventory is moved into the game's premium currency, and
 * a refund of a currency pack removes that pack's amount. Purchase progress, cancellation, errors
 * and, on iOS, restore results are reported to the player through the message window, and
 * successful purchases are also sent to GAPeriodicReport.
 */
using UnityEngine;
using Soomla.Store;
using Utility;
using System.Collections.Generic;

namespace Model.BuyPremium
{
    /// <summary>
    /// This class handle Soomla Store Events (ex: purchase sucessful, refunded, etc).
    /// </summary>
    public class BuyPremiumEventHandler : Singleton<BuyPremiumEventHandler>
    {
        /// <summary>
        /// All handlers are attached before the store is started at the end, so events raised while
        /// it initializes reach them. Each call adds another subscription for every handler, so
        /// calling this twice makes each handler run twice per event.
        /// </summary>
        public void Initialize()
        {
            // Register events
            StoreEvents.OnMarketPurchase += onMarketPurchase;
            StoreEvents.OnMarketRefund += onMarketRefund;
            StoreEvents.OnItemPurchased += onItemPurchased;
            StoreEvents.OnGoodEquipped += onGoodEquipped;
            StoreEvents.OnGoodUnEquipped += onGoodUnequipped;
            StoreEvents.OnGoodUpgrade += onGoodUpgrade;
            StoreEvents.OnBillingSupported += onBillingSupported;
            StoreEvents.OnBillingNotSupported += onBillingNotSupported;
            StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
            StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;
            StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
            StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
            StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
            StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
            StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
            StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
            StoreEvents.OnUnexpectedStoreError += onUnexpectedStoreError;
            StoreEvents.OnIabServiceStarted += onIabServiceStarted;
            StoreEvents.OnIabServiceStopped += onIabServiceStopped;

            // Start the store
            SoomlaStore.Initialize(new BuyPremiumPackages());
        }

        /// <summary>
        /// The error code goes in the window title, and the message body is empty.
        /// </summary>
        public void onUnexpectedStoreError(int errorCode)
        {
            // Inform player
            WindowManager.Instance.MessageWindow.GetComponent<MessageWindow>().Open("Purchase system error code : " + errorCode, string.Empty);
        }

        public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
        {
            // Inform player
            WindowManager.Instance.MessageWindow.GetComponent<MessageWindow>().Open("Purchase successful", string.Format("You successfully purchase {0}.", pvi.Name));
            // The item name is passed to analytics as the gem amount label.
            GAPeriodicReport.Instance.PremiumBuy(pvi.Name);
        }

        public void onMarketRefund(PurchasableVirtualItem pvi)
        {
            // If it's a premium buy, call the Buy Premium System refund code
            VirtualCurrencyPack currencyPack = pvi as VirtualCurrencyPack;
            // Refunds of anything other than a currency pack are ignored.
            if (currencyPack == null)
            {
                return;
            }

            // Removes the refunded pack's currency amount from the in-game premium balance.
            Control.Instance.data.GeneralInfo.PremiumCurrency -= currencyPack.CurrencyAmount;

            // Inform player
            WindowManager.Instance.MessageWindow.GetComponent<MessageWindow>().Open("Purchase Refund", "Purchase has been refunded.\nPurchased Gems have been removed from your inventory.");
        }

        public void onItemPurchased(PurchasableVirtualItem pvi, string payload)
        {

        }

        public void onGoodEquipped(EquippableVG good)
        {

        }

        public void onGoodUnequipped(EquippableVG good)
        {

        }

        public void onGoodUpgrade(VirtualGood good, UpgradeVG currentUpgrade)
        {

        }

        public void onBillingSupported()
        {
        }

        public void onBillingNotSupported()
        {
        }

        public void onMarketPurchaseStarted(PurchasableVirtualItem pvi)
        {

            // Shown when the platform purchase flow starts; onMarketPurchase or
            // onMarketPurchaseCancelled later opens the outcome message.
            WindowManager.Instance.MessageWindow.GetComponent<MessageWindow>().Open("Market purchase", "Market purchase in progress...");
        }

        public void onItemPurchaseStarted(PurchasableVirtualItem pvi)
        {

        }

        public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi)
        {
            WindowManager.Instance.MessageWindow.GetComponent<MessageWindow>().Open("Market purchase", "Market purchase cancelled");
        }

        public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded)
        {
            // Get currency amount
            string itemId = StoreInfo.Currencies[0].ItemId;
            int amount = StoreInventory.GetItemBalance(itemId);

            // Add currency to game
            if (amount > 0)
            {
                Control.Instance.data.GeneralInfo.PremiumCurrency += amount;
                StoreInventory.TakeItem(itemId, amount);
            }
        }

        public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
        {

        }

        public void onRestoreTransactionsStarted()
        {
            // Restore messages are shown only on iOS, and other platforms return without opening a
            // window.
            if (Application.platform != RuntimePlatform.IPhonePlayer)
            {
                return;
            }

            WindowManager.Instance.MessageWindow.GetComponent<MessageWindow>().Open("Restore Purchases", "Restoring purchases...");
        }

        public void onRestoreTransactionsFinished(bool success)
        {
            if (Application.platform != RuntimePlatform.IPhonePlayer)
            {
                return;
            }

            if (success)
            {
                WindowManager.Instance.MessageWindow.GetComponent<MessageWindow>().Open("Restore Purchases", "Purchases restored.");
            }
            else
            {
                // A failed restore shows a message asking the player to retry or get in touch.
                WindowManager.Instance.MessageWindow.GetComponent<MessageWindow>().Open("Restore Purchases", "An error as occured, try again laster." + "\n" + "If the problem persist, contact us at" + "\n" + "info@bluepeak.example");
            }
        }

        public void onSoomlaStoreInitialized()
        {

        }

        public void onIabServiceStarted()
        {

        }

        public void onIabServiceStopped()
        {

        }
    }
}
