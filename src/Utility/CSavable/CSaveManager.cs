/*
 * Persists a subclass instance as one Base64 string in PlayerPrefs: Export serializes the whole
 * object with BinaryFormatter, and Import decodes the string, deserializes it through a binder
 * that checks the types named in the data, then copies the result's private s_ fields into the
 * live instance, so existing references to the manager stay valid after Load.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


using UnityEngine;

namespace Utility.CSavable {

    [Serializable]
    public abstract class CSaveManager
    {
        protected CSaveManager() { }
        protected CSaveManager(SerializationInfo info, StreamingContext ctxt) { }

        /// <summary>
        /// Subclasses override this to use a separate PlayerPrefs key.
        /// </summary>
        protected virtual string SaveName { get { return "SaveFile"; } }

        public void Save() {
            PlayerPrefs.SetString(this.SaveName, Export());
            PlayerPrefs.Save();
        }

        public string Export() {
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            bf.Serialize(ms, this);
            return Convert.ToBase64String(ms.GetBuffer());
        }

        public bool Load() {
            // PlayerPrefs returns an empty string for a missing key, so Load with nothing saved
            // returns false with a warning.
            return Import(PlayerPrefs.GetString(this.SaveName));
        }

        /// <summary>
        /// True when nothing, or an empty string, is stored under SaveName.
        /// </summary>
        public bool IsFirstLoad() {
            if(PlayerPrefs.GetString(this.SaveName).Length>0)
                return false;
            return true;
        }

        public bool Import(string stringData) {
            if(string.IsNullOrEmpty(stringData)) {
                CDebug.LogWarning("Import string is empty or null");
                return false;
            }
            BinaryFormatter bf = new BinaryFormatter();
            // The binder restricts which types the formatter may create from the stored data; the
            // subclass's own assembly counts as the game's.
            bf.Binder = new VersionDeserializationBinder(GetType().Assembly);

            MemoryStream ms;
            try {
                // Malformed Base64 throws FormatException here and is reported as a false result.
                ms = new MemoryStream(Convert.FromBase64String(stringData));
            }
            catch(Exception e) {
                CDebug.LogError(string.Format("Import Conversion Failed : {0}", e));
                return false;
            }

            try {
                // The result is cast to CSaveManager, so a stream holding another type yields null
                // and copying from it throws, landing in the catch below.
                CSaveManager data = bf.Deserialize(ms) as CSaveManager;
                copy(data);
            }
            catch(Exception e) {
                CDebug.LogError(string.Format("Deserialization Failed : {0}", e));
                return false;
            }

            CDebug.Log("Import successful");
            return true;
        }

        /// <summary>
        /// GetFields with NonPublic returns the private fields declared on the runtime type but not
        /// the private fields of its base classes, so only s_ fields on the concrete subclass are
        /// copied; the copy is shallow, and data of another type makes GetValue throw, which Import
        /// catches.
        /// </summary>
        private void copy(CSaveManager data) {
            var fields = this.GetType().GetFields(System.Reflection.BindingFlags.Instance |
                                                  System.Reflection.BindingFlags.NonPublic);
            foreach(var field in fields) {
                if(field.IsPrivate && field.Name.StartsWith("s_")) { 
                    field.SetValue(this, field.GetValue(data));
                }
            }
        }
    }
}

namespace Utility.CSavable {
    public sealed class VersionDeserializationBinder : SerializationBinder {
        private readonly System.Reflection.Assembly saveAssembly;

        public VersionDeserializationBinder(System.Reflection.Assembly saveAssembly) {
            this.saveAssembly = saveAssembly;
        }

        public override Type BindToType(string assemblyName, string typeName) {
            if(!String.IsNullOrEmpty(assemblyName) && !String.IsNullOrEmpty(typeName)) {
                Type typeToDeserialize = null;
                string executingAssemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName;
                // Looking the name up in this assembly first ignores the stored assembly name, so
                // data written by another build of this assembly still binds; the stored name is
                // only the fallback.
                typeToDeserialize = System.Type.GetType(String.Format("{0}, {1}", typeName, executingAssemblyName));
                if(typeToDeserialize == null) {
                    typeToDeserialize = System.Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
                }
                if(IsPermitted(typeToDeserialize)) {
                    return typeToDeserialize;
                }
            }
            // Empty names, unresolvable types and rejected types all throw, which surfaces in
            // Import as a failed deserialization.
            throw new SerializationException(String.Format("Type \"{0}, {1}\" is not allowed in save data", typeName, assemblyName));
        }

        private bool IsPermitted(Type type) {
            if(type == null) return false;
            // Arrays and generics are checked recursively: List<int>[] passes because int is
            // primitive and List<> sits in System.Collections.Generic of the core library.
            if(type.IsArray) return IsPermitted(type.GetElementType());
            if(type.IsGenericType) {
                foreach(Type argument in type.GetGenericArguments()) {
                    if(!IsPermitted(argument)) return false;
                }
                type = type.GetGenericTypeDefinition();
            }
            if(type.Assembly == System.Reflection.Assembly.GetExecutingAssembly() || type.Assembly == saveAssembly) return true;
            // Nullable<> is listed because, once int? is reduced to its definition, it lives in
            // namespace System rather than the collections namespace.
            if(type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) ||
               type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid) ||
               type == typeof(Nullable<>)) return true;
            // Beyond this assembly, the saving subclass's assembly and simple value types, only the
            // core library's generic collections are accepted.
            return type.Assembly == typeof(object).Assembly && type.Namespace == "System.Collections.Generic";
        }
    }
}
