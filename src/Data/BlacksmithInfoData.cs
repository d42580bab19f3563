/*
 * Serializable state for one worker: a progression value, the current and maximum selection ids,
 * the manual, auto, critical chance and critical power levels, and four ascension skill levels.
 * WorkerHelper reads and writes these through Control's data.BlacksmithInfo when its worker type
 * is blacksmith. GetObjectData stores every field under its own string key. The protected
 * constructor reads each key back in a separate try block, so one bad or absent key falls back to
 * 0 without losing the other fields.
 */
using System;
using UnityEngine;
using System.Runtime.Serialization;

namespace Data
{
    [Serializable()]
    public class BlacksmithInfoData : ISerializable
    {
        /// <summary>
        /// The only double field; all the others are int. WorkerHelper exposes it as Progress.
        /// </summary>
        [SerializeField]
        private double s_Progression;

        /// <summary>
        /// WorkerHelper exposes this unchanged as SelectionId and passes it to GetSelectionName,
        /// which names it with StaticData.GetItemName for a blacksmith.
        /// </summary>
        [SerializeField]
        private int s_SelectionId;

        /// <summary>
        /// Stored separately from SelectionId; nothing in this class ties the two together or
        /// limits either one.
        /// </summary>
        [SerializeField]
        private int s_MaxSelectionId;

        [SerializeField]
        private int s_ManualLevel;

        [SerializeField]
        private int s_AutoLevel;

        [SerializeField]
        private int s_CriticalChanceLevel;

        [SerializeField] private int s_CriticalPowerLevel;

        /// <summary>
        /// WorkerHelper exposes these four levels as BasicAscensionSkill, MidAscensionSkill,
        /// AdvancedAscensionSkill and ExpertAscensionSkill, without the Level suffix.
        /// </summary>
        [SerializeField]
        private int s_BasicAscensionSkillLevel;

        [SerializeField]
        private int s_MidAscensionSkillLevel;

        [SerializeField]
        private int s_AdvancedAscensionSkillLevel;

        [SerializeField]
        private int s_ExpertAscensionSkillLevel;

        /// <summary>
        /// Leaves every field at its default of 0.
        /// </summary>
        public BlacksmithInfoData()
            : base()
        {

        }
        /// <summary>
        /// Called by the formatter during deserialization. GetValue throws when a key is missing or
        /// cannot be converted, and each catch turns that into 0 for that field alone.
        /// </summary>
        protected BlacksmithInfoData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                // The unboxing cast matches the type requested from GetValue, which returns the
                // value already converted to that type.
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
        /// Writes all eleven fields. The keys and types here must match those read in the protected
        /// constructor, or the value is replaced by 0 on the next load.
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

        /// <summary>
        /// The properties pass values straight through with no range checks, so any value,
        /// including a negative one, is stored as given.
        /// </summary>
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
    }
}
