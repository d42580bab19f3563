/*
 * Saves the whole game state as a Base64 string of a BinaryFormatter graph. The string is kept in
 * two PlayerPrefs entries, and Save writes them in turn. GameData owns one instance of each
 * section type. It writes them through GetObjectData and reads them back through a constructor
 * that catches failures per entry, so a missing or unreadable entry becomes a fresh default
 * instead of ending the load. Import decodes a string, deserializes a temporary GameData and
 * copies its sections into the live object; Load imports both slots, compares their Money values
 * and imports the higher one again. GeneralInfoData, EnchanterInfoData and ItemDataData use the
 * same key-per-field pattern with per-field fallback values.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Utility;

namespace Data
{
    /// <summary>
    /// Root of the save graph. Because it implements ISerializable, BinaryFormatter writes and
    /// reads it through GetObjectData and the protected constructor, not through its fields
    /// directly. A new section therefore needs a field, an AddValue entry, a matching GetValue
    /// block and a line in copy. The SerializeField attributes serve Unity's own serializer and
    /// play no part in this path.
    /// </summary>
    [Serializable]
    public class GameData : ISerializable
    {
        /// <summary>
        /// Each section starts as a fresh instance, so a new GameData that was never imported
        /// already has non-null sections for Save and for the property getters.
        /// </summary>
        [SerializeField] private GeneralInfoData s_GeneralInfo = new GeneralInfoData();
        [SerializeField] private AchievementInfoData s_AchievementInfo = new AchievementInfoData();
        [SerializeField] private OptionsData s_Options = new OptionsData();    
        [SerializeField] private MinerInfoData s_MinerInfo = new MinerInfoData();
        [SerializeField] private SmelterInfoData s_SmelterInfo = new SmelterInfoData();
        [SerializeField] private BlacksmithInfoData s_BlacksmithInfo = new BlacksmithInfoData();
        [SerializeField] private EnchanterInfoData s_EnchanterInfo = new EnchanterInfoData();
        [SerializeField] private MerchantInfoData s_MerchantInfo = new MerchantInfoData();
        
        [SerializeField] private SDictionary_ItemKeyData_ItemDataData s_Inventory = new SDictionary_ItemKeyData_ItemDataData();
        
        [SerializeField] private SpellbookData s_Spellbook = new SpellbookData();

        #region ISerializable
        public GameData() { }
        /// <summary>
        /// Deserialization constructor called by BinaryFormatter. Each section is read in its own
        /// try block, so three cases each leave only that section as a new default while the rest
        /// still load: a key absent from the stream (GetValue throws), a value of the wrong type
        /// (the cast throws) or a stored null. The string keys must stay identical to those in
        /// GetObjectData; a renamed key would quietly turn that section of every existing save into
        /// a default.
        /// </summary>
        protected GameData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                s_GeneralInfo = (GeneralInfoData)info.GetValue("s_GeneralInfo", typeof(GeneralInfoData));
                // A null here is possible when GetObjectData wrote a section that had been set to
                // null through its property.
                if (s_GeneralInfo == null)
                {
                    s_GeneralInfo = new GeneralInfoData();
                }
            }
            catch (Exception)
            {
                s_GeneralInfo = new GeneralInfoData();
            }
            try
            {
                s_AchievementInfo = (AchievementInfoData)info.GetValue("s_AchievementInfo", typeof(AchievementInfoData));
                if (s_AchievementInfo == null)
                {
                    s_AchievementInfo = new AchievementInfoData();
                }
            }
            catch (Exception)
            {
                s_AchievementInfo = new AchievementInfoData();
            }
            try
            {
                s_Options = (OptionsData)info.GetValue("s_Options", typeof(OptionsData));
                if (s_Options == null)
                {
                    s_Options = new OptionsData();
                }
            }
            catch (Exception)
            {
                s_Options = new OptionsData();
            }
            try
            {
                s_MinerInfo = (MinerInfoData)info.GetValue("s_MinerInfo", typeof(MinerInfoData));
                if (s_MinerInfo == null)
                {
                    s_MinerInfo = new MinerInfoData();
                }
            }
            catch (Exception)
            {
                s_MinerInfo = new MinerInfoData();
            }
            try
            {
                s_SmelterInfo = (SmelterInfoData)info.GetValue("s_SmelterInfo", typeof(SmelterInfoData));
                if (s_SmelterInfo == null)
                {
                    s_SmelterInfo = new SmelterInfoData();
                }
            }
            catch (Exception)
            {
                s_SmelterInfo = new SmelterInfoData();
            }
            try
            {
                s_BlacksmithInfo = (BlacksmithInfoData)info.GetValue("s_BlacksmithInfo", typeof(BlacksmithInfoData));
                if (s_BlacksmithInfo == null)
                {
                    s_BlacksmithInfo = new BlacksmithInfoData();
                }
            }
            catch (Exception)
            {
                s_BlacksmithInfo = new BlacksmithInfoData();
            }
            try
            {
                s_EnchanterInfo = (EnchanterInfoData)info.GetValue("s_EnchanterInfo", typeof(EnchanterInfoData));
                if (s_EnchanterInfo == null)
                {
                    s_EnchanterInfo = new EnchanterInfoData();
                }
            }
            catch (Exception)
            {
                s_EnchanterInfo = new EnchanterInfoData();
            }
            try
            {
                s_MerchantInfo = (MerchantInfoData)info.GetValue("s_MerchantInfo", typeof(MerchantInfoData));
                if (s_MerchantInfo == null)
                {
                    s_MerchantInfo = new MerchantInfoData();
                }
            }
            catch (Exception)
            {
                s_MerchantInfo = new MerchantInfoData();
            }
            try
            {
                s_Inventory = (SDictionary_ItemKeyData_ItemDataData)info.GetValue("s_Inventory", typeof(SDictionary_ItemKeyData_ItemDataData));
                if (s_Inventory == null)
                {
                    s_Inventory = new SDictionary_ItemKeyData_ItemDataData();
                }
            }
            catch (Exception)
            {
                s_Inventory = new SDictionary_ItemKeyData_ItemDataData();
            }
            try
            {
                s_Spellbook = (SpellbookData)info.GetValue("s_Spellbook", typeof(SpellbookData));
                if (s_Spellbook == null)
                {
                    s_Spellbook = new SpellbookData();
                }
            }
            catch (Exception)
            {
                s_Spellbook = new SpellbookData();
            }
        }

		/// <summary>
		/// Key of the first PlayerPrefs slot. It is virtual so a subclass can redirect both saving
		/// and loading. SaveName and SaveName2 must differ; otherwise Save's alternation writes one
		/// entry every time and Load compares a slot with itself.
		/// </summary>
		protected virtual string SaveName
		{
			get {
				return "SaveFile";
			}
		}
		/// <summary>
		/// Key of the second slot; the same rules as SaveName apply.
		/// </summary>
		protected virtual string SaveName2
		{
			get {
				return "SaveFile2";
			}
		}

        /// <summary>
        /// Which slot the next Save writes: true means SaveName, false means SaveName2. It is not
        /// part of GetObjectData or copy, so it lives only as long as this instance and Load does
        /// not change it.
        /// </summary>
        private bool saveToggle;

        /// <summary>
        /// Writes the current state to one slot and flips to the other, so the two slots hold the
        /// latest save and the one before it. If one slot later fails to import, Load can still use
        /// the other. Example: three calls on a new instance write slot 2, then slot 1, then slot
        /// 2.
        /// </summary>
        public void Save()
        {
            if (saveToggle)
            {
                Debug.Log(string.Format("Save File 1 Saved. V : {0}", s_AchievementInfo.Money));
                PlayerPrefs.SetString(SaveName, Export());
            }
            else
            {
                Debug.Log(string.Format("Save File 2 Saved. V : {0}", s_AchievementInfo.Money));
                PlayerPrefs.SetString(SaveName2, Export());
            }
            // PlayerPrefs.Save flushes the written entry to storage now rather than leaving it
            // until Unity writes its prefs on quit.
            PlayerPrefs.Save();
            saveToggle = !saveToggle;
        }

		/// <summary>
		/// Serializes this object through GetObjectData, which pulls in the GetObjectData of every
		/// section, and encodes the bytes as Base64 so they fit in a PlayerPrefs string. Import
		/// reverses this.
		/// </summary>
		public string Export()
		{
			var bf = new BinaryFormatter();
			var ms = new MemoryStream();
			bf.Serialize(ms, this);
			return Convert.ToBase64String(ms.GetBuffer());
		}

		/// <summary>
		/// Restores whichever slot has the higher Money value in AchievementInfo. Each Import
		/// overwrites this object's sections, so each probe leaves that slot's data in place. That
		/// is why the chosen slot is imported once more at the end. Returns false when neither slot
		/// imports.
		/// </summary>
		public bool Load()
		{
            // A value of -1 marks a slot that failed to import. A slot whose imported Money is
            // itself negative is treated the same way by the checks below.
            double V1 = -1f;
            double V2 = -1f;

            // Money must be read right away, before the next Import replaces the sections.
            if (Import(PlayerPrefs.GetString(SaveName)))
            {
                V1 = s_AchievementInfo.Money;
            }

            if (Import(PlayerPrefs.GetString(SaveName2)))
            {
                V2 = s_AchievementInfo.Money;
            }

            Debug.Log(string.Format("V1 : {0} - V2 : {1}", V1, V2));

            // Both values are still negative, so neither slot gave a usable state. If both imports
            // failed, the sections are left as they were before Load.
            if (V1 < 0 && V2 < 0)
            {
                Debug.Log("Save Files Corrupted.");
                return false;
            }

            // Ties go to slot 1. Examples: V1 = 500 and V2 = 300 picks slot 1; V1 = -1 after a
            // failed import and V2 = 300 picks slot 2; V1 = V2 = 300 picks slot 1.
            if (V1 >= V2)
            {
                Debug.Log("Save 1 Loaded.");
                // Needed because the probe of slot 2 left its sections in this object; importing
                // slot 1 again replaces them.
                return Import(PlayerPrefs.GetString(SaveName));
            }
            else
            {
                Debug.Log("Save 2 Loaded.");
                // Slot 2 was the last probe, so this import repeats it and gives the same result.
                return Import(PlayerPrefs.GetString(SaveName2));
            }
        }

        /// <summary>
        /// True only when both slots read back as empty strings, which is what
        /// PlayerPrefs.GetString returns for a key that was never set. A slot holding a string that
        /// does not decode still counts as present, so this can return false while Load also
        /// returns false.
        /// </summary>
        public bool IsFirstLoad()
        {
            // Either slot counts: the first save of a session goes to the second one.
            if (PlayerPrefs.GetString(SaveName).Length > 0 || PlayerPrefs.GetString(SaveName2).Length > 0)
            {
                return false;
            }
            return true;
        }

		/// <summary>
		/// Replaces this object's sections with those decoded from a Base64 string. Returns false
		/// when the string is null or empty, is not valid Base64, does not deserialize, or
		/// deserializes to something other than GameData. In each of these cases the sections are
		/// left untouched.
		/// </summary>
		public bool Import(string stringData)
		{
			if (!string.IsNullOrEmpty(stringData))
			{
                BinaryFormatter bf = new BinaryFormatter();

                MemoryStream ms;
                try
                {
                    // FromBase64String throws on characters or lengths that are not valid Base64.
                    // That is reported as a conversion failure, apart from the deserialization
                    // failures below.
                    ms = new MemoryStream(Convert.FromBase64String(stringData));
                }
                catch (Exception e)
                {
                    CDebug.LogError(string.Format("Import Conversion Failed : {0}", e));
                    return false;
                }

                try
                {
                    // The as cast yields null for a stream that holds another type. copy then
                    // throws on its first line, before it assigns anything, and the catch turns
                    // that into a false return. By this point the deserialization constructor has
                    // already put a default in place of any missing section.
                    var data = bf.Deserialize(ms) as GameData;
                    // copy takes over the decoded section instances themselves, so the temporary
                    // GameData is not used after this.
                    copy(data);
                }
                catch (Exception e)
                {
                    CDebug.LogError(string.Format("Deserialization Failed : {0}", e));
                    return false;
                }

                CDebug.Log("Import successful");

                return true;
            }

			// Reached for null or empty input, which includes a slot that PlayerPrefs has never
			// written.
			CDebug.LogWarning("Import string is empty or null");
			return false;
		}

        /// <summary>
        /// Moves each section reference from data into this object and replaces any null with a new
        /// default, so the sections stay non-null after every successful import. data must be
        /// non-null; the order of the sections does not matter.
        /// </summary>
        private void copy(GameData data)
        {
            s_GeneralInfo = data.s_GeneralInfo;
            if (s_GeneralInfo == null)
            {
                s_GeneralInfo = new GeneralInfoData();
            }
            s_AchievementInfo = data.s_AchievementInfo;
            if (s_AchievementInfo == null)
            {
                s_AchievementInfo = new AchievementInfoData();
            }
            s_Options = data.s_Options;
            if (s_Options == null)
            {
                s_Options = new OptionsData();
            }
            s_MinerInfo = data.s_MinerInfo;
            if (s_MinerInfo == null)
            {
                s_MinerInfo = new MinerInfoData();
            }
            s_SmelterInfo = data.s_SmelterInfo;
            if (s_SmelterInfo == null)
            {
                s_SmelterInfo = new SmelterInfoData();
            }
            s_BlacksmithInfo = data.s_BlacksmithInfo;
            if (s_BlacksmithInfo == null)
            {
                s_BlacksmithInfo = new BlacksmithInfoData();
            }
            s_EnchanterInfo = data.s_EnchanterInfo;
            if (s_EnchanterInfo == null)
            {
                s_EnchanterInfo = new EnchanterInfoData();
            }
            s_MerchantInfo = data.s_MerchantInfo;
            if (s_MerchantInfo == null)
            {
                s_MerchantInfo = new MerchantInfoData();
            }
            s_Inventory = data.s_Inventory;
            if (s_Inventory == null)
            {
                s_Inventory = new SDictionary_ItemKeyData_ItemDataData();
            }
            s_Spellbook = data.s_Spellbook;
            if (s_Spellbook == null)
            {
                s_Spellbook = new SpellbookData();
            }
        }

        /// <summary>
        /// Writes every section under the key its deserialization constructor reads. A section set
        /// to null through its property is written as null and comes back as a new default on load.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("s_GeneralInfo", s_GeneralInfo, typeof(GeneralInfoData));
            info.AddValue("s_AchievementInfo", s_AchievementInfo, typeof(AchievementInfoData));
            info.AddValue("s_Options", s_Options, typeof(OptionsData));
            info.AddValue("s_MinerInfo", s_MinerInfo, typeof(MinerInfoData));
            info.AddValue("s_SmelterInfo", s_SmelterInfo, typeof(SmelterInfoData));
            info.AddValue("s_BlacksmithInfo", s_BlacksmithInfo, typeof(BlacksmithInfoData));
            info.AddValue("s_EnchanterInfo", s_EnchanterInfo, typeof(EnchanterInfoData));
            info.AddValue("s_MerchantInfo", s_MerchantInfo, typeof(MerchantInfoData));
            info.AddValue("s_Inventory", s_Inventory, typeof(SDictionary_ItemKeyData_ItemDataData));
            info.AddValue("s_Spellbook", s_Spellbook, typeof(SpellbookData));
        }

        /// <summary>
        /// The properties hand out the live section objects, so changes that callers make through
        /// them are what the next Save or Export writes. The setters accept null; GetObjectData
        /// explains what happens to it.
        /// </summary>
        public GeneralInfoData GeneralInfo
        {
            get { return s_GeneralInfo; }
            set { s_GeneralInfo = value; }
        }

        public AchievementInfoData AchievementInfo
        {
            get { return s_AchievementInfo; }
            set { s_AchievementInfo = value; }
        }

        public OptionsData Options
        {
            get { return s_Options; }
            set { s_Options = value; }
        }

        public MinerInfoData MinerInfo
        {
            get { return s_MinerInfo; }
            set { s_MinerInfo = value; }
        }

        public SmelterInfoData SmelterInfo
        {
            get { return s_SmelterInfo; }
            set { s_SmelterInfo = value; }
        }

        public BlacksmithInfoData BlacksmithInfo
        {
            get { return s_BlacksmithInfo; }
            set { s_BlacksmithInfo = value; }
        }

        public EnchanterInfoData EnchanterInfo
        {
            get { return s_EnchanterInfo; }
            set { s_EnchanterInfo = value; }
        }

        public MerchantInfoData MerchantInfo
        {
            get { return s_MerchantInfo; }
            set { s_MerchantInfo = value; }
        }

        public SDictionary_ItemKeyData_ItemDataData Inventory
        {
            get { return s_Inventory; }
            set { s_Inventory = value; }
        }

        public SpellbookData Spellbook
        {
            get { return s_Spellbook; }
            set { s_Spellbook = value; }
        }

        #endregion ISerializable
    }

    /// <summary>
    /// General progress values. Each field is stored under its own key and read back in its own try
    /// block, so a stream that lacks a key yields that field's fallback, which is zero for most
    /// fields.
    /// </summary>
    [Serializable]
    public class GeneralInfoData : ISerializable
    {
        [SerializeField] private double s_Money;
        [SerializeField] private long s_Time;
        [SerializeField] private double s_AscensionMoney;
        [SerializeField] private double s_AscensionTransferedMoney;
        [SerializeField] private long s_PremiumCurrency;
        /// <summary>
        /// Starts at 1, and the deserialization constructor also falls back to 1, so a fresh object
        /// and a save without this key agree.
        /// </summary>
        [SerializeField] private long s_PremiumMultiplier = 1;
        [SerializeField] private int s_TutorialId;
        [SerializeField] private string s_LastLoadedVersion;
        [SerializeField] private long s_TimeOfFirstPlay;
        [SerializeField] private long s_LastAscensionTime;
        [SerializeField] private long s_OfflineTimeBank;
        [SerializeField] private long s_LocalTime;
        [SerializeField] private float s_VideoTimeBank;
        [SerializeField] private bool s_IsRated;

        #region ISerializable
        public GeneralInfoData() { }
        /// <summary>
        /// Deserialization constructor. GetValue looks up the key and converts the value to the
        /// requested type, then the cast unboxes it; a failure at either step sets only that
        /// field's fallback. A new field needs a matching block here and an AddValue line with the
        /// same key in GetObjectData.
        /// </summary>
        protected GeneralInfoData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                s_Money = (double)info.GetValue("s_Money", typeof(double));
            }
            catch (Exception)
            {
                s_Money = 0;
            }
            try
            {
                s_Time = (long)info.GetValue("s_Time", typeof(long));
            }
            catch (Exception)
            {
                s_Time = 0;
            }
            try
            {
                s_AscensionMoney = (double)info.GetValue("s_AscensionMoney", typeof(double));
            }
            catch (Exception)
            {
                s_AscensionMoney = 0;
            }
            try
            {
                s_AscensionTransferedMoney = (double)info.GetValue("s_AscensionTransferedMoney", typeof(double));
            }
            catch (Exception)
            {
                s_AscensionTransferedMoney = 0;
            }
            try
            {
                s_PremiumCurrency = (long)info.GetValue("s_PremiumCurrency", typeof(long));
            }
            catch (Exception)
            {
                s_PremiumCurrency = 0;
            }
            try
            {
                s_PremiumMultiplier = (long)info.GetValue("s_PremiumMultiplier", typeof(long));
            }
            catch (Exception)
            {
                s_PremiumMultiplier = 1;
            }
            try
            {
                s_TutorialId = (int)info.GetValue("s_TutorialId", typeof(int));
            }
            catch (Exception)
            {
                s_TutorialId = 0;
            }
            try
            {
                s_LastLoadedVersion = (string)info.GetValue("s_LastLoadedVersion", typeof(string));
            }
            catch (Exception)
            {
                // The fallback is an empty string, while a freshly built object leaves this field
                // null; a stored null is read back as null.
                s_LastLoadedVersion = "";
            }
            try
            {
                s_TimeOfFirstPlay = (long)info.GetValue("s_TimeOfFirstPlay", typeof(long));
            }
            catch (Exception)
            {
                s_TimeOfFirstPlay = 0;
            }
            try
            {
                s_LastAscensionTime = (long)info.GetValue("s_LastAscensionTime", typeof(long));
            }
            catch (Exception)
            {
                s_LastAscensionTime = 0;
            }
            try
            {
                s_OfflineTimeBank = (long)info.GetValue("s_OfflineTimeBank", typeof(long));
            }
            catch (Exception)
            {
                s_OfflineTimeBank = 0;
            }
            try
            {
                s_LocalTime = (long)info.GetValue("s_LocalTime", typeof(long));
            }
            catch (Exception)
            {
                s_LocalTime = 0;
            }
            try
            {
                // This is the only float field; its AddValue also uses typeof(float), which
                // matches this read.
                s_VideoTimeBank = (float)info.GetValue("s_VideoTimeBank", typeof(float));
            }
            catch (Exception)
            {
                s_VideoTimeBank = 0;
            }
            try
            {
                s_IsRated = (bool)info.GetValue("s_IsRated", typeof(bool));
            }
            catch (Exception)
            {
                s_IsRated = false;
            }
        }
        
        /// <summary>
        /// Stores each field with its key and type; both must stay in step with the constructor
        /// above, or that field loads as its fallback.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("s_Money", s_Money, typeof(double));
            info.AddValue("s_Time", s_Time, typeof(long));
            info.AddValue("s_AscensionMoney", s_AscensionMoney, typeof(double));
            info.AddValue("s_AscensionTransferedMoney", s_AscensionTransferedMoney, typeof(double));
            info.AddValue("s_PremiumCurrency", s_PremiumCurrency, typeof(long));
            info.AddValue("s_PremiumMultiplier", s_PremiumMultiplier, typeof(long));
            info.AddValue("s_TutorialId", s_TutorialId, typeof(int));
            info.AddValue("s_LastLoadedVersion", s_LastLoadedVersion, typeof(string));
            info.AddValue("s_TimeOfFirstPlay", s_TimeOfFirstPlay, typeof(long));
            info.AddValue("s_LastAscensionTime", s_LastAscensionTime, typeof(long));
            info.AddValue("s_OfflineTimeBank", s_OfflineTimeBank, typeof(long));
            info.AddValue("s_LocalTime", s_LocalTime, typeof(long));
            info.AddValue("s_VideoTimeBank", s_VideoTimeBank, typeof(float));
            info.AddValue("s_IsRated", s_IsRated, typeof(bool));
        }

        public double Money
        {
            get { return s_Money; }
            set { s_Money = value; }
        }
        
        public long Time
        {
            get { return s_Time; }
            set { s_Time = value; }
        }

        public double AscensionMoney
        {
            get { return s_AscensionMoney; }
            set { s_AscensionMoney = value; }
        }

        public double AscensionTransferedMoney
        {
            get { return s_AscensionTransferedMoney; }
            set { s_AscensionTransferedMoney = value; }
        }

        public long PremiumCurrency
        {
            get { return s_PremiumCurrency; }
            set { s_PremiumCurrency = value; }
        }

        public long PremiumMultiplier
        {
            get { return s_PremiumMultiplier; }
            set { s_PremiumMultiplier = value; }
        }

        public int TutorialId
        {
            get { return s_TutorialId; }
            set { s_TutorialId = value; }
        }

        public string LastLoadedVersion
        {
            get { return s_LastLoadedVersion; }
            set { s_LastLoadedVersion = value; }
        }

        public long TimeOfFirstPlay
        {
            get { return s_TimeOfFirstPlay; }
            set { s_TimeOfFirstPlay = value; }
        }

        public long LastAscensionTime
        {
            get { return s_LastAscensionTime; }
            set { s_LastAscensionTime = value; }
        }

        public long OfflineTimeBank
        {
            get { return s_OfflineTimeBank; }
            set { s_OfflineTimeBank = value; }
        }

        public long LocalTime
        {
            get { return s_LocalTime; }
            set { s_LocalTime = value; }
        }

        public float VideoTimeBank
        {
            get { return s_VideoTimeBank; }
            set { s_VideoTimeBank = value; }
        }

        public bool IsRated
        {
            get { return s_IsRated; }
            set { s_IsRated = value; }
        }
        #endregion ISerializable
    }

    /// <summary>
    /// Enchanter state: a progression value, a current and a maximum selection id, and several int
    /// levels. It is saved with the same per-key pattern, and every fallback is 0.
    /// </summary>
    [Serializable]
    public class EnchanterInfoData : ISerializable
    {
        [SerializeField] private double s_Progression;
        [SerializeField] private int s_SelectionId;
        [SerializeField] private int s_MaxSelectionId;
        [SerializeField] private int s_ManualLevel;
        [SerializeField] private int s_AutoLevel;
        [SerializeField] private int s_CriticalChanceLevel;
        [SerializeField] private int s_CriticalPowerLevel;
        [SerializeField] private int s_BasicAscensionSkillLevel;
        [SerializeField] private int s_MidAscensionSkillLevel;
        [SerializeField] private int s_AdvancedAscensionSkillLevel;
        [SerializeField] private int s_ExpertAscensionSkillLevel;

        #region ISerializable
        public EnchanterInfoData() { }
        /// <summary>
        /// Deserialization constructor. Each value is read on its own, so a save without a given
        /// key restores that value as 0 and keeps the rest.
        /// </summary>
        protected EnchanterInfoData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                s_Progression = (double)info.GetValue("s_Progression", typeof(double));
            }
            catch (Exception)
            {
                s_Progression = 0;
            }
            try
            {
                s_SelectionId = (int)info.GetValue("s_SelectionId", typeof(int));
            }
            catch (Exception)
            {
                s_SelectionId = 0;
            }
            try
            {
                s_MaxSelectionId = (int)info.GetValue("s_MaxSelectionId", typeof(int));
            }
            catch (Exception)
            {
                s_MaxSelectionId = 0;
            }
            try
            {
                s_ManualLevel = (int)info.GetValue("s_ManualLevel", typeof(int));
            }
            catch (Exception)
            {
                s_ManualLevel = 0;
            }
            try
            {
                s_AutoLevel = (int)info.GetValue("s_AutoLevel", typeof(int));
            }
            catch (Exception)
            {
                s_AutoLevel = 0;
            }
            try
            {
                s_CriticalChanceLevel = (int)info.GetValue("s_CriticalChanceLevel", typeof(int));
            }
            catch (Exception)
            {
                s_CriticalChanceLevel = 0;
            }
            try
            {
                s_CriticalPowerLevel = (int)info.GetValue("s_CriticalPowerLevel", typeof(int));
            }
            catch (Exception)
            {
                s_CriticalPowerLevel = 0;
            }
            try
            {
                s_BasicAscensionSkillLevel = (int)info.GetValue("s_BasicAscensionSkillLevel", typeof(int));
            }
            catch (Exception)
            {
                s_BasicAscensionSkillLevel = 0;
            }
            try
            {
                s_MidAscensionSkillLevel = (int)info.GetValue("s_MidAscensionSkillLevel", typeof(int));
            }
            catch (Exception)
            {
                s_MidAscensionSkillLevel = 0;
            }
            try
            {
                s_AdvancedAscensionSkillLevel = (int)info.GetValue("s_AdvancedAscensionSkillLevel", typeof(int));
            }
            catch (Exception)
            {
                s_AdvancedAscensionSkillLevel = 0;
            }
            try
            {
                s_ExpertAscensionSkillLevel = (int)info.GetValue("s_ExpertAscensionSkillLevel", typeof(int));
            }
            catch (Exception)
            {
                s_ExpertAscensionSkillLevel = 0;
            }
        }

        /// <summary>
        /// The keys here must match those read in the constructor; a mismatch loads that value as
        /// 0.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("s_Progression", s_Progression, typeof(double));
            info.AddValue("s_SelectionId", s_SelectionId, typeof(int));
            info.AddValue("s_MaxSelectionId", s_MaxSelectionId, typeof(int));
            info.AddValue("s_ManualLevel", s_ManualLevel, typeof(int));
            info.AddValue("s_AutoLevel", s_AutoLevel, typeof(int));
            info.AddValue("s_CriticalChanceLevel", s_CriticalChanceLevel, typeof(int));
            info.AddValue("s_CriticalPowerLevel", s_CriticalPowerLevel, typeof(int));
            info.AddValue("s_BasicAscensionSkillLevel", s_BasicAscensionSkillLevel, typeof(int));
            info.AddValue("s_MidAscensionSkillLevel", s_MidAscensionSkillLevel, typeof(int));
            info.AddValue("s_AdvancedAscensionSkillLevel", s_AdvancedAscensionSkillLevel, typeof(int));
            info.AddValue("s_ExpertAscensionSkillLevel", s_ExpertAscensionSkillLevel, typeof(int));
        }
        
        public double Progression
        {
            get { return s_Progression; }
            set { s_Progression = value; }
        }

        public int SelectionId
        {
            get { return s_SelectionId; }
            set { s_SelectionId = value; }
        }

        public int MaxSelectionId
        {
            get { return s_MaxSelectionId; }
            set { s_MaxSelectionId = value; }
        }

        public int ManualLevel
        {
            get { return s_ManualLevel; }
            set { s_ManualLevel = value; }
        }

        public int AutoLevel
        {
            get { return s_AutoLevel; }
            set { s_AutoLevel = value; }
        }

        public int CriticalChanceLevel
        {
            get { return s_CriticalChanceLevel; }
            set { s_CriticalChanceLevel = value; }
        }

        public int CriticalPowerLevel
        {
            get { return s_CriticalPowerLevel; }
            set { s_CriticalPowerLevel = value; }
        }

        public int BasicAscensionSkillLevel
        {
            get { return s_BasicAscensionSkillLevel; }
            set { s_BasicAscensionSkillLevel = value; }
        }

        public int MidAscensionSkillLevel
        {
            get { return s_MidAscensionSkillLevel; }
            set { s_MidAscensionSkillLevel = value; }
        }
        
        public int AdvancedAscensionSkillLevel
        {
            get { return s_AdvancedAscensionSkillLevel; }
            set { s_AdvancedAscensionSkillLevel = value; }
        }

        public int ExpertAscensionSkillLevel
        {
            get { return s_ExpertAscensionSkillLevel; }
            set { s_ExpertAscensionSkillLevel = value; }
        }

        #endregion ISerializable
    }

    /// <summary>
    /// Holds one long quantity and uses the same per-key save pattern as the other sections.
    /// </summary>
    [Serializable]
    public class ItemDataData : ISerializable
    {
        [SerializeField] private long s_Quantity;

        #region ISerializable
        public ItemDataData() { }
        /// <summary>
        /// A missing or unreadable quantity falls back to 0.
        /// </summary>
        protected ItemDataData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                s_Quantity = (long)info.GetValue("s_Quantity", typeof(long));
            }
            catch (Exception)
            {
                s_Quantity = 0;
            }
        }

        /// <summary>
        /// The key must match the one read in the constructor above.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("s_Quantity", s_Quantity, typeof(long));
        }

        public long Quantity
        {
            get { return s_Quantity; }
            set { s_Quantity = value; }
        }
        #endregion ISerializable
    }
}
