/*
 * Base for saveable fixed-length arrays: subclasses build the default array in SetDefaultValues,
 * which both constructors call first, and loading then overlays the stored items onto those
 * defaults under the key s_array.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

using UnityEngine;

using Utility;

namespace Utility.CSavable {
    [Serializable]
    public abstract class CSaveArray<T> : ISerializable, ICSaveData {
        [SerializeField]
        private T[] s_array;

        public T[] Array { get { return s_array; } set { s_array = value; } }

        public abstract void SetDefaultValues();

        protected CSaveArray() {
            SetDefaultValues();
        }

        protected CSaveArray(SerializationInfo info, StreamingContext ctxt) {
            SetDefaultValues();
            // A stored null, or a value that is not a T[], gives null here through the as cast.
            var value = info.GetValue("s_array", typeof(T[])) as T[];
            if(value == null) {
                CDebug.LogWarning(string.Format("Array \"{0}\" Cannot be loaded. Set default value instead", GetType().Name));
                return;
            }
            // The default length wins: with 5 defaults and 3 stored items, slots 3 and 4 keep
            // their defaults, and with 7 stored items the last 2 are dropped.
            for(int i = 0; i<s_array.Length; i++){
                if(value.Length>i) s_array[i] = value[i];
		    }
            CDebug.Log(string.Format("Array \"{0}\" loaded", GetType().Name));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt) {
            info.AddValue("s_array", s_array, typeof(T[]));
            CDebug.Log(string.Format("Array \"{0}\" saved", GetType().Name));
        }
    }
}
