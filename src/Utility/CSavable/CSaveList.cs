/*
 * Saveable list that is written as a T[] under the key s_list and rebuilt into a new List on load;
 * when nothing usable is stored, it stays empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

using UnityEngine;

using Utility;

namespace Utility.CSavable {
    [Serializable]
    public class CSaveList<T> : ISerializable, ICSaveData
    {
        [SerializeField]
        private List<T> s_list;
        public List<T> List { get { return s_list; } set { s_list = value; } }

        protected CSaveList() {
            this.SetDefaultValues();
        }

        protected CSaveList(SerializationInfo info, StreamingContext ctxt) {
            this.SetDefaultValues();
            // Unlike the as cast in CSaveArray, this direct cast throws if the stored value is not
            // a T[], while a stored null passes through.
            var value = (T[])info.GetValue("s_list", typeof(T[]));
            if(value == null) {
                CDebug.LogWarning(string.Format("List \"{0}\" Cannot be loaded. Set default value instead", GetType().Name));
                return;
            }
            // The loaded items replace the empty default entirely, so the list takes on the stored
            // length.
            s_list = new List<T>(value);
            CDebug.Log(string.Format("Array \"{0}\" loaded", GetType().Name));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt) {
            info.AddValue("s_list", s_list.ToArray(), typeof(T[]));
            CDebug.Log(string.Format("List \"{0}\" saved", GetType().Name));
        }

        public void SetDefaultValues() {
            s_list = new List<T>();
        }
    }
}
