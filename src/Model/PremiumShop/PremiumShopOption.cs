/*
 * Describes three gem-priced shop options by integer id (0 ascends without a reset, 1 raises the
 * money multiplier, any other id grants instant money) through static methods that read and change
 * shared game data held by the Control, Ascension and Achievements singletons. Instances only
 * store an id and forward to those static methods. Buy checks CanBuy, deducts the cost, applies
 * the option's effect and then raises the shared PremiumShopBought event.
 */
using UnityEngine;
using UnityEngine.Events;
using Utility;

namespace Model.PremiumShop {
    public class PremiumShopOption {

        // Constructor

        private int id;

        public PremiumShopOption ( int id ) {
            this.id = id;
        }

        // Events

        static private PremiumShopBoughtEvent premiumShopBought = new PremiumShopBoughtEvent();

        /// <summary>
        /// The event argument is the id of the option that was just bought.
        /// </summary>
        public class PremiumShopBoughtEvent : UnityEvent<int> { }

        static public PremiumShopBoughtEvent PremiumShopBought {
            get {
                return premiumShopBought;
            }
        }

        // Static functions

        static public string GetDescription ( int id ) {
            // Only 0 and 1 are matched, so every other id, 2 or negative alike, falls to the
            // instant-money case.
            switch ( id ) {
                case 0:
                    return "Ascend your business without reseting.";
                case 1:
                    return "+1 to the money multiplier.\nCurrent Multiplier : x" + Control.Instance.data.GeneralInfo.PremiumMultiplier;
                default:
                    return "Instantly get $ " + NiceNumber.Print(GetInstantMoneyValue());
            }
        }

        static public long GetCost ( int id ) {
            switch ( id ) {
                case 0:
                    return 100;
                case 1:
                    return 150;
                default:
                    return 50;
            }
        }

        static public string GetConfirmationMessage ( int id ) {
            switch ( id ) {
                case 0:
                    return "Spend " + GetCost(id) + " Gems to ascend without losing anything.\n" + "Your business level will become " + NiceNumber.Print(Ascension.Instance.LevelAfterRestart) + ".\nAre you sure?";
                case 1:
                    return "Spend " + GetCost(id) + " Gems to increase the money multiplier.\n" + "Your new multiplier will be x" + (Control.Instance.data.GeneralInfo.PremiumMultiplier + 1) + ".\nAre you sure?";
                default:
                    return "Spend " + GetCost(id) + " Gems to instantly get $ " + NiceNumber.Print(GetInstantMoneyValue()) + ".\n" + "Are you sure?";
            }
        }

        static public bool IsAvailable ( int id ) {
            // Option 0 is offered only when ascending would raise the level, e.g.
            // LevelAfterRestart 12 against Level 12 gives false.
            if ( id == 0 && Ascension.Instance.LevelAfterRestart <= Ascension.Instance.Level ) {
                return false;
            }

            return true;
        }

        static public bool CanBuy ( int id ) {
            // The budget adds 5 per achievement level to the gems, e.g. 40 gems with TotalLevel 6
            // gives 70, enough for the 50 instant-money option but not for 100 or 150.
            if ( Control.Instance.data.GeneralInfo.PremiumCurrency + Achievements.Instance.TotalLevel * 5 >= GetCost(id) ) {
                return true;
            } else {
                return false;
            }
        }

        static public void Buy ( int id ) {
            Assert.IsTrue(CanBuy(id));

            Control.Instance.data.GeneralInfo.PremiumCurrency -= GetCost(id);

            switch ( id ) {
                case 0:
                    Ascension.Instance.AscensionFreeReset();
                    break;
                case 1:
                    Control.Instance.data.GeneralInfo.PremiumMultiplier++;
                    Inventory.Instance.ReloadData();
                    break;
                default:
                    Control.Instance.data.GeneralInfo.Money += GetInstantMoneyValue();
                    break;
            }

            // Listeners are invoked only after the cost and the effect have been applied.
            PremiumShopBought.Invoke(id);
        }

        /// <summary>
        /// Three options map to ids 0, 1 and 2, with 2 reaching the default branches.
        /// </summary>
        static public int Count {
            get {
                return 3;
            }
        }

        static private double GetInstantMoneyValue () {
            // Below 1e9 transferred money the reward is a flat 5e8; from 1e9 it is a quarter, so
            // 4e9 gives 1e9 and exactly 1e9 gives 2.5e8.
            if ( Control.Instance.data.GeneralInfo.AscensionTransferedMoney < 1e9 ) {
                return 5e8;
            } else {
                return Control.Instance.data.GeneralInfo.AscensionTransferedMoney / 4;
            }
        }

        // Properties

        public string Description {
            // These properties pass the id fixed at construction to the matching static method.
            get {
                return GetDescription(id);
            }
        }

        public long Cost {
            get {
                return GetCost(id);
            }
        }

        public string ConfirmationMessage {
            get {
                return GetConfirmationMessage(id);
            }
        }

        // Functions

        public bool CanBuy () {
            return CanBuy(id);
        }

        public void Buy () {
            Buy(id);
        }
    }
}
