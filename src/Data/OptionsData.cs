using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace Data
{
    /// <summary>
    /// Keeps the player's option flags and an inventory display mode as a save record that Unity's
    /// serializer reads through the [SerializeField] fields and a .NET formatter reads through
    /// ISerializable. GetObjectData writes each field under its field name as key. The protected
    /// constructor reads each key in its own try block and, when an entry is missing or cannot be
    /// converted, substitutes a per-option fallback instead of failing the load.
    /// </summary>
    [System.Serializable]
    public class OptionsData : ISerializable
    {
        [SerializeField]
        private bool s_OreProtection;
        [SerializeField]
        private bool s_IngotProtection;
        [SerializeField]
        private bool s_EquipmentProtection;
        [SerializeField]
        private bool s_SellCheapestFirst;
        [SerializeField]
        private bool s_SuperFastSelling;
        [SerializeField]
        private bool s_CriticalVisible;
        [SerializeField]
        private bool s_Music;
        [SerializeField]
        private int s_InventoryDisplayMode;
        [SerializeField]
        private bool s_GAOptOut;

        /// <summary>
        /// A new instance has every flag false and InventoryDisplayMode 0; the true fallbacks in
        /// the loading constructor apply only to saves that lack the entry, not to fresh objects.
        /// </summary>
        public OptionsData()
        {
        }

        /// <summary>
        /// Fallbacks differ by option: OreProtection, IngotProtection, EquipmentProtection,
        /// CriticalVisible and Music become true when missing, while SellCheapestFirst,
        /// SuperFastSelling and GAOptOut become false. For example, a save holding only s_Music =
        /// false loads Music as false, the three protection flags and CriticalVisible as true, and
        /// the rest as false or 0.
        /// </summary>
        protected OptionsData(SerializationInfo info, StreamingContext ctxt)
        {
            try { this.s_OreProtection = (bool)info.GetValue("s_OreProtection", typeof(bool)); }
            catch (Exception) { this.s_OreProtection = true; }

            try { this.s_IngotProtection = (bool)info.GetValue("s_IngotProtection", typeof(bool)); }
            catch (Exception) { this.s_IngotProtection = true; }

            try { this.s_EquipmentProtection = (bool)info.GetValue("s_EquipmentProtection", typeof(bool)); }
            catch (Exception) { this.s_EquipmentProtection = true; }

            try { this.s_SellCheapestFirst = (bool)info.GetValue("s_SellCheapestFirst", typeof(bool)); }
            catch (Exception) { this.s_SellCheapestFirst = false; }

            try { this.s_SuperFastSelling = (bool)info.GetValue("s_SuperFastSelling", typeof(bool)); }
            catch (Exception) { this.s_SuperFastSelling = false; }

            try { this.s_CriticalVisible = (bool)info.GetValue("s_CriticalVisible", typeof(bool)); }
            catch (Exception) { this.s_CriticalVisible = true; }

            try { this.s_Music = (bool)info.GetValue("s_Music", typeof(bool)); }
            catch (Exception) { this.s_Music = true; }

            // InventoryDisplayMode is an int read with typeof(int) and falls back to 0; nothing
            // here limits it to any set of modes.
            try { this.s_InventoryDisplayMode = (int)info.GetValue("s_InventoryDisplayMode", typeof(int)); }
            catch (Exception) { this.s_InventoryDisplayMode = default(int); }

            try { this.s_GAOptOut = (bool)info.GetValue("s_GAOptOut", typeof(bool)); }
            catch (Exception) { this.s_GAOptOut = false; }
        }

        /// <summary>
        /// Every key must match the constructor's string exactly; a mismatch loads that option's
        /// fallback next time rather than raising an error.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("s_OreProtection", this.s_OreProtection, typeof(bool));
            info.AddValue("s_IngotProtection", this.s_IngotProtection, typeof(bool));
            info.AddValue("s_EquipmentProtection", this.s_EquipmentProtection, typeof(bool));
            info.AddValue("s_SellCheapestFirst", this.s_SellCheapestFirst, typeof(bool));
            info.AddValue("s_SuperFastSelling", this.s_SuperFastSelling, typeof(bool));
            info.AddValue("s_CriticalVisible", this.s_CriticalVisible, typeof(bool));
            info.AddValue("s_Music", this.s_Music, typeof(bool));
            info.AddValue("s_InventoryDisplayMode", this.s_InventoryDisplayMode, typeof(int));
            info.AddValue("s_GAOptOut", this.s_GAOptOut, typeof(bool));
        }

        /// <summary>
        /// The properties pass values straight through, with no checks or change notification.
        /// </summary>
        public bool OreProtection
        {
            get { return s_OreProtection; }
            set { s_OreProtection = value; }
        }
        public bool IngotProtection
        {
            get { return s_IngotProtection; }
            set { s_IngotProtection = value; }
        }
        public bool EquipmentProtection
        {
            get { return s_EquipmentProtection; }
            set { s_EquipmentProtection = value; }
        }
        public bool SellCheapestFirst
        {
            get { return s_SellCheapestFirst; }
            set { s_SellCheapestFirst = value; }
        }
        public bool SuperFastSelling
        {
            get { return s_SuperFastSelling; }
            set { s_SuperFastSelling = value; }
        }
        public bool CriticalVisible
        {
            get { return s_CriticalVisible; }
            set { s_CriticalVisible = value; }
        }
        public bool Music
        {
            get { return s_Music; }
            set { s_Music = value; }
        }
        public int InventoryDisplayMode
        {
            get { return s_InventoryDisplayMode; }
            set { s_InventoryDisplayMode = value; }
        }
        public bool GAOptOut
        {
            get { return s_GAOptOut; }
            set { s_GAOptOut = value; }
        }
    }
}
