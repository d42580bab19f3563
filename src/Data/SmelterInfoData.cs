using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace Data
{
    /// <summary>
    /// Keeps one progression value and ten level or selection counters as a save record that
    /// Unity's serializer handles through the [SerializeField] fields and a .NET formatter handles
    /// through ISerializable. GetObjectData writes each field under a key spelled like the field,
    /// and the protected constructor reads those keys back. Each read has its own try block, so one
    /// absent or unconvertible entry resets only that field to zero while the rest still load. The
    /// properties give direct, unchecked access to the fields.
    /// </summary>
    [System.Serializable]
    public class SmelterInfoData : ISerializable
    {
        /// <summary>
        /// Unity ties these fields to their identifiers, so renaming one discards its Unity-saved
        /// value, while the literal key strings used below stay as they are after a rename.
        /// </summary>
        [SerializeField]
        private double s_Progression;
        [SerializeField]
        private int s_SelectionId;
        [SerializeField]
        private int s_MaxSelectionId;
        [SerializeField]
        private int s_ManualLevel;
        [SerializeField]
        private int s_AutoLevel;
        [SerializeField]
        private int s_CriticalChanceLevel;
        [SerializeField]
        private int s_CriticalPowerLevel;
        [SerializeField]
        private int s_BasicAscensionSkillLevel;
        [SerializeField]
        private int s_MidAscensionSkillLevel;
        [SerializeField]
        private int s_AdvancedAscensionSkillLevel;
        [SerializeField]
        private int s_ExpertAscensionSkillLevel;

        /// <summary>
        /// A fresh instance begins with Progression 0.0 and all counters 0.
        /// </summary>
        public SmelterInfoData()
        {
        }

        /// <summary>
        /// Used when reading. GetValue throws if the key is missing, as in a save made before a
        /// field was introduced, and the cast throws if the stored value cannot convert to the
        /// requested type. Catching each read separately means a save lacking
        /// s_MidAscensionSkillLevel loads that level as 0 and still restores the other ten values.
        /// </summary>
        protected SmelterInfoData(SerializationInfo info, StreamingContext ctxt)
        {
            try { this.s_Progression = (double)info.GetValue("s_Progression", typeof(double)); }
            catch (Exception) { this.s_Progression = default(double); }

            try { this.s_SelectionId = (int)info.GetValue("s_SelectionId", typeof(int)); }
            catch (Exception) { this.s_SelectionId = default(int); }

            try { this.s_MaxSelectionId = (int)info.GetValue("s_MaxSelectionId", typeof(int)); }
            catch (Exception) { this.s_MaxSelectionId = default(int); }

            try { this.s_ManualLevel = (int)info.GetValue("s_ManualLevel", typeof(int)); }
            catch (Exception) { this.s_ManualLevel = default(int); }

            try { this.s_AutoLevel = (int)info.GetValue("s_AutoLevel", typeof(int)); }
            catch (Exception) { this.s_AutoLevel = default(int); }

            try { this.s_CriticalChanceLevel = (int)info.GetValue("s_CriticalChanceLevel", typeof(int)); }
            catch (Exception) { this.s_CriticalChanceLevel = default(int); }

            try { this.s_CriticalPowerLevel = (int)info.GetValue("s_CriticalPowerLevel", typeof(int)); }
            catch (Exception) { this.s_CriticalPowerLevel = default(int); }

            try { this.s_BasicAscensionSkillLevel = (int)info.GetValue("s_BasicAscensionSkillLevel", typeof(int)); }
            catch (Exception) { this.s_BasicAscensionSkillLevel = default(int); }

            try { this.s_MidAscensionSkillLevel = (int)info.GetValue("s_MidAscensionSkillLevel", typeof(int)); }
            catch (Exception) { this.s_MidAscensionSkillLevel = default(int); }

            try { this.s_AdvancedAscensionSkillLevel = (int)info.GetValue("s_AdvancedAscensionSkillLevel", typeof(int)); }
            catch (Exception) { this.s_AdvancedAscensionSkillLevel = default(int); }

            try { this.s_ExpertAscensionSkillLevel = (int)info.GetValue("s_ExpertAscensionSkillLevel", typeof(int)); }
            catch (Exception) { this.s_ExpertAscensionSkillLevel = default(int); }
        }

        /// <summary>
        /// The key strings written here have to equal the constructor's strings exactly; if they
        /// differ, nothing throws and the field simply loads as 0 on the next read.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("s_Progression", this.s_Progression, typeof(double));
            info.AddValue("s_SelectionId", this.s_SelectionId, typeof(int));
            info.AddValue("s_MaxSelectionId", this.s_MaxSelectionId, typeof(int));
            info.AddValue("s_ManualLevel", this.s_ManualLevel, typeof(int));
            info.AddValue("s_AutoLevel", this.s_AutoLevel, typeof(int));
            info.AddValue("s_CriticalChanceLevel", this.s_CriticalChanceLevel, typeof(int));
            info.AddValue("s_CriticalPowerLevel", this.s_CriticalPowerLevel, typeof(int));
            info.AddValue("s_BasicAscensionSkillLevel", this.s_BasicAscensionSkillLevel, typeof(int));
            info.AddValue("s_MidAscensionSkillLevel", this.s_MidAscensionSkillLevel, typeof(int));
            info.AddValue("s_AdvancedAscensionSkillLevel", this.s_AdvancedAscensionSkillLevel, typeof(int));
            info.AddValue("s_ExpertAscensionSkillLevel", this.s_ExpertAscensionSkillLevel, typeof(int));
        }

        /// <summary>
        /// The setters accept any value: SelectionId is not held at or below MaxSelectionId or
        /// above zero, and the levels take any int.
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
