/*
 * Holds seven spell cooldowns for saving through .NET custom serialization. Each spell has a float
 * field and a long field. GetObjectData writes both, and the protected constructor reads them back
 * under their field names. The public properties read and write only the long field, and only the
 * long fields are marked SerializeField for Unity's own serializer.
 */
using UnityEngine;
using System.Runtime.Serialization;
using System;

namespace Data
{
    /// <summary>
    /// Serializable together with ISerializable makes the formatter call GetObjectData to save and
    /// the protected constructor to load, instead of copying the fields itself.
    /// </summary>
    [Serializable]
    public class SpellbookData : ISerializable
    {
        /// <summary>
        /// The field names are also the serialization keys; the constructor and GetObjectData must
        /// use the same strings, or the value is lost on load.
        /// </summary>
        float s_Spell1Cooldown;
        [SerializeField]
        long s_Spell1Cooldown_;

        float s_Spell2Cooldown;
        [SerializeField]
        long s_Spell2Cooldown_;

        float s_Spell3Cooldown;
        [SerializeField]
        long s_Spell3Cooldown_;

        float s_Spell4Cooldown;
        [SerializeField]
        long s_Spell4Cooldown_;

        float s_Spell5Cooldown;
        [SerializeField]
        long s_Spell5Cooldown_;

        float s_Spell6Cooldown;
        [SerializeField]
        long s_Spell6Cooldown_;



        float s_Spell7Cooldown;
        [SerializeField]
        long s_Spell7Cooldown_;

        /// <summary>
        /// Used for new data; every field stays at zero.
        /// </summary>
        public SpellbookData() { }

        /// <summary>
        /// Called by the formatter when deserializing. Each key is read in its own try block, so a
        /// key that is missing or holds another type sets only that field to zero and the rest
        /// still load. This lets data written without some of the keys be opened.
        /// </summary>
        protected SpellbookData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                // GetValue converts the stored value to the requested type before the unboxing
                // cast; a missing key or a failed conversion throws and lands in the catch.
                s_Spell1Cooldown = (float)info.GetValue("s_Spell1Cooldown", typeof(float));
            }
            catch(Exception)
            {
                s_Spell1Cooldown = 0;
            }
            try
            {
                s_Spell2Cooldown = (float)info.GetValue("s_Spell2Cooldown", typeof(float));
            }
            catch (Exception)
            {
                s_Spell2Cooldown = 0;
            }

            try
            {
                s_Spell3Cooldown = (float)info.GetValue("s_Spell3Cooldown", typeof(float));
            }
            catch (Exception)
            {
                s_Spell3Cooldown = 0;
            }

            try
            {
                s_Spell4Cooldown = (float)info.GetValue("s_Spell4Cooldown", typeof(float));
            }
            catch (Exception)
            {
                s_Spell4Cooldown = 0;
            }

            try
            {
                s_Spell5Cooldown = (float)info.GetValue("s_Spell5Cooldown", typeof(float));
            }
            catch (Exception)
            {
                s_Spell5Cooldown = 0;
            }

            try
            {
                s_Spell6Cooldown = (float)info.GetValue("s_Spell6Cooldown", typeof(float));
            }
            catch (Exception)
            {
                s_Spell6Cooldown = 0;
            }
            try
            {
                s_Spell7Cooldown = (float)info.GetValue("s_Spell7Cooldown", typeof(float));
            }
            catch (Exception)
            {
                s_Spell7Cooldown = 0;
            }

            // The long fields, which the properties expose, are read after all the float fields;
            // the order does not matter because SerializationInfo looks values up by name.
            try
            {
                s_Spell1Cooldown_ = (long)info.GetValue("s_Spell1Cooldown_", typeof(long));
            }
            catch (Exception)
            {
                s_Spell1Cooldown_ = 0;
            }

            try
            {
                s_Spell2Cooldown_ = (long)info.GetValue("s_Spell2Cooldown_", typeof(long));
            }
            catch (Exception)
            {
                s_Spell2Cooldown_ = 0;
            }

            try
            {
                s_Spell3Cooldown_ = (long)info.GetValue("s_Spell3Cooldown_", typeof(long));
            }
            catch (Exception)
            {
                s_Spell3Cooldown_ = 0;
            }

            try
            {
                s_Spell4Cooldown_ = (long)info.GetValue("s_Spell4Cooldown_", typeof(long));
            }
            catch (Exception)
            {
                s_Spell4Cooldown_ = 0;
            }

            try
            {
                s_Spell5Cooldown_ = (long)info.GetValue("s_Spell5Cooldown_", typeof(long));
            }
            catch (Exception)
            {
                s_Spell5Cooldown_ = 0;
            }

            try
            {
                s_Spell6Cooldown_ = (long)info.GetValue("s_Spell6Cooldown_", typeof(long));
            }
            catch (Exception)
            {
                s_Spell6Cooldown_ = 0;
            }
            try
            {
                s_Spell7Cooldown_ = (long)info.GetValue("s_Spell7Cooldown_", typeof(long));
            }
            catch (Exception)
            {
                // This is the last of the fourteen guarded reads; each catch takes any exception
                // type, not only a missing key.
                s_Spell7Cooldown_ = 0;
            }
        }

        /// <summary>
        /// Writes all fourteen values with explicit types, so each key round-trips through the
        /// constructor as the type it reads.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("s_Spell1Cooldown", s_Spell1Cooldown, typeof(float));
            info.AddValue("s_Spell2Cooldown", s_Spell2Cooldown, typeof(float));
            info.AddValue("s_Spell3Cooldown", s_Spell3Cooldown, typeof(float));
            info.AddValue("s_Spell4Cooldown", s_Spell4Cooldown, typeof(float));
            info.AddValue("s_Spell5Cooldown", s_Spell5Cooldown, typeof(float));
            info.AddValue("s_Spell6Cooldown", s_Spell6Cooldown, typeof(float));
            info.AddValue("s_Spell7Cooldown", s_Spell7Cooldown, typeof(float));

            // A key added here also needs a matching guarded read in the constructor, or it is
            // ignored on load.
            info.AddValue("s_Spell1Cooldown_", s_Spell1Cooldown_, typeof(long));
            info.AddValue("s_Spell2Cooldown_", s_Spell2Cooldown_, typeof(long));
            info.AddValue("s_Spell3Cooldown_", s_Spell3Cooldown_, typeof(long));
            info.AddValue("s_Spell4Cooldown_", s_Spell4Cooldown_, typeof(long));
            info.AddValue("s_Spell5Cooldown_", s_Spell5Cooldown_, typeof(long));
            info.AddValue("s_Spell6Cooldown_", s_Spell6Cooldown_, typeof(long));
            info.AddValue("s_Spell7Cooldown_", s_Spell7Cooldown_, typeof(long));

        }

        /// <summary>
        /// Cooldowns pass through unchanged: there is no range check, so zero or negative values
        /// are stored as given.
        /// </summary>
        public long Spell1Cooldown
        {
            get
            {
                return s_Spell1Cooldown_;
            }
            set
            {
                s_Spell1Cooldown_ = value;
            }
        }

        public long Spell2Cooldown
        {
            get
            {
                return s_Spell2Cooldown_;
            }
            set
            {
                s_Spell2Cooldown_ = value;
            }
        }

        public long Spell3Cooldown
        {
            get
            {
                return s_Spell3Cooldown_;
            }
            set
            {
                s_Spell3Cooldown_ = value;
            }
        }

        public long Spell4Cooldown
        {
            get
            {
                return s_Spell4Cooldown_;
            }
            set
            {
                s_Spell4Cooldown_ = value;
            }
        }

        public long Spell5Cooldown
        {
            get
            {
                return s_Spell5Cooldown_;
            }
            set
            {
                s_Spell5Cooldown_ = value;
            }
        }

        public long Spell6Cooldown
        {
            get
            {
                return s_Spell6Cooldown_;
            }
            set
            {
                s_Spell6Cooldown_ = value;
            }
        }
        /// <summary>
        /// Like the other six properties, this one touches only the long field; the float field of
        /// the same spell keeps its loaded value.
        /// </summary>
        public long Spell7Cooldown
        {
            get
            {
                return s_Spell7Cooldown_;
            }
            set
            {
                s_Spell7Cooldown_ = value;
            }
        }
    }
}
