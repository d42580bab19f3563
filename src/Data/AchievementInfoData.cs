/*
 * A serializable record of four achievement counters (money, metal, enchantment and items sold)
 * with plain get/set properties. It implements ISerializable by hand: GetObjectData writes each
 * field under its own name, and the protected constructor reads each one back, so the key names in
 * both places must stay identical.
 */
using System;
using UnityEngine;
using System.Runtime.Serialization;

namespace Data
{
    [Serializable()]
    public class AchievementInfoData : ISerializable
    {
        /// <summary>
        /// Marked for Unity serialization as well as for the ISerializable path below.
        /// </summary>
        [SerializeField]
        private double s_Money;

        [SerializeField]
        private int s_Metal;

        [SerializeField]
        private int s_Enchantment;

        [SerializeField]
        private long s_ItemSold;

        public AchievementInfoData()
            : base()
        {

        }
        /// <summary>
        /// Each field is read in its own try block. A missing or unconvertible entry makes GetValue
        /// throw, which resets only that field to 0 while the others still load.
        /// </summary>
        protected AchievementInfoData(SerializationInfo info, StreamingContext ctxt)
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
                s_Metal = (int)info.GetValue("s_Metal", typeof(int));
            }
            catch (Exception)
            {
                s_Metal = 0;
            }

            try
            {
                s_Enchantment = (int)info.GetValue("s_Enchantment", typeof(int));
            }
            catch (Exception)
            {
                s_Enchantment = 0;
            }

            try
            {
                s_ItemSold = (long)info.GetValue("s_ItemSold", typeof(long));
            }
            catch (Exception)
            {
                s_ItemSold = 0;
            }
        }

        /// <summary>
        /// A new field must be added here and in the protected constructor, with the same key and
        /// type.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("s_Money", s_Money, typeof(double));
            info.AddValue("s_Metal", s_Metal, typeof(int));
            info.AddValue("s_Enchantment", s_Enchantment, typeof(int));
            info.AddValue("s_ItemSold", s_ItemSold, typeof(long));
        }

        public double Money
        {
            get { return s_Money; }
            set { s_Money = value; }
        }

        public int Metal
        {
            get { return s_Metal; }
            set { s_Metal = value; }
        }

        public int Enchantment
        {
            get { return s_Enchantment; }
            set { s_Enchantment = value; }
        }

        public long ItemSold
        {
            get { return s_ItemSold; }
            set { s_ItemSold = value; }
        }
    }
}
