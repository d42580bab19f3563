/*
 * Serves as a value key built from four integers (item, type, enchantment and modifier), exposed
 * only through read-only properties. Two keys are equal when all four numbers match, and the hash
 * code is built from the same four numbers. That lets equal keys find each other in hashed
 * collections. The values can be stored either as Unity serialized fields or through .NET
 * ISerializable.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace Data
{
    [Serializable]
    public class ItemKeyData : IEquatable<ItemKeyData>, ISerializable
    {
        [SerializeField] private int s_ItemId;
        [SerializeField] private int s_TypeId;
        [SerializeField] private int s_EnchantmentId;
        [SerializeField] private int s_Modifier;

        public ItemKeyData()
        {
        }

        public ItemKeyData(int itemId, int typeId, int enchantmentId, int modifier)
        {
            s_ItemId = itemId;
            s_TypeId = typeId;
            s_EnchantmentId = enchantmentId;
            s_Modifier = modifier;
        }

        #region Serialization

        /// <summary>
        /// Each field is read in its own try block, so a missing or unreadable entry sets only that
        /// field to 0 while the others still load; a stream without s_Modifier, for example, still
        /// restores the other three values.
        /// </summary>
        protected ItemKeyData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                s_ItemId = (int) info.GetValue("s_ItemId", typeof(int));
            }
            catch (Exception)
            {
                s_ItemId = 0;
            }

            try
            {
                s_TypeId = (int) info.GetValue("s_TypeId", typeof(int));
            }
            catch (Exception)
            {
                s_TypeId = 0;
            }

            try
            {
                s_EnchantmentId = (int) info.GetValue("s_EnchantmentId", typeof(int));
            }
            catch (Exception)
            {
                s_EnchantmentId = 0;
            }

            try
            {
                s_Modifier = (int) info.GetValue("s_Modifier", typeof(int));
            }
            catch (Exception)
            {
                s_Modifier = 0;
            }
        }

        /// <summary>
        /// The names written here must match those read by the protected constructor; otherwise
        /// that field loads as 0.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("s_ItemId", s_ItemId);
            info.AddValue("s_TypeId", s_TypeId);
            info.AddValue("s_EnchantmentId", s_EnchantmentId);
            info.AddValue("s_Modifier", s_Modifier);
        }

        #endregion
        
        public  int ItemId {get { return s_ItemId;}}
        public  int TypeId {get { return s_TypeId;}}
        public  int EnchantmentId {get { return s_EnchantmentId;}}
        public  int Modifier {get { return s_Modifier;}}

        public override bool Equals(object obj)
        {
            // A null or a non-ItemKeyData argument becomes null through the cast, which makes the
            // typed Equals return false.
            return this.Equals(obj as ItemKeyData);
        }

        public bool Equals(ItemKeyData other)
        {
            if (other != null &&
                this.ItemId == other.ItemId &&
                this.TypeId == other.TypeId &&
                this.EnchantmentId == other.EnchantmentId &&
                this.Modifier == other.Modifier)
                return true;

            return false;
        }

        /// <summary>
        /// Example for key (5, 2, 0, 0): 5 + (2 * 1001)^2 = 5 + 4,008,004 = 4,008,009, and the zero
        /// enchantment and modifier add 0.
        /// </summary>
        public override int GetHashCode()
        {
            return ItemId + 
                   (int)Math.Pow(TypeId * 1001, 2) +
                   (int)Math.Pow(EnchantmentId * 10001, 3) +
                   (int)Math.Pow(Modifier * 10000001, 4);
        }
    }
}
