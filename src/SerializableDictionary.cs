/*
 * Lets a dictionary from ItemKeyData to ItemDataData pass through Unity's serializer, which cannot
 * store dictionaries, by mirroring the entries in a list of pairs. OnBeforeSerialize fills the
 * list and OnAfterDeserialize rebuilds the dictionary from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using UnityEngine;
using Utility;

[System.Serializable]
public class Pair_ItemKeyData_ItemDataData
{
    [SerializeField]
    private Data.ItemKeyData s_key;
    [SerializeField]
    private Data.ItemDataData s_value;

    public Pair_ItemKeyData_ItemDataData()
    {
    }
    public Pair_ItemKeyData_ItemDataData(Data.ItemKeyData key, Data.ItemDataData value)
    {
        s_key = key;
        s_value = value;
    }
    /// <summary>
    /// A missing or unconvertible key or value becomes a fresh default-constructed object instead
    /// of null.
    /// </summary>
    protected Pair_ItemKeyData_ItemDataData(SerializationInfo info, StreamingContext ctxt)
    {
        try { this.s_key = (Data.ItemKeyData)info.GetValue("s_key", typeof(Data.ItemKeyData)); }
        catch (Exception) { this.s_key = new Data.ItemKeyData(); }

        try { this.s_value = (Data.ItemDataData)info.GetValue("s_value", typeof(Data.ItemDataData)); }
        catch (Exception) { this.s_value = new Data.ItemDataData(); }
    }
    public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
    {
        info.AddValue("s_key", this.s_key, typeof(Data.ItemKeyData));
        info.AddValue("s_value", this.s_value, typeof(Data.ItemDataData));
    }

    public Data.ItemKeyData Key
    {
        get { return s_key; }
    }
    public Data.ItemDataData Value
    {
        get { return s_value; }
    }
}

[System.Serializable]
public class SDictionary_ItemKeyData_ItemDataData : Dictionary<Data.ItemKeyData, Data.ItemDataData>, ISerializationCallbackReceiver, ISerializable
{
    [SerializeField]
    private List<Pair_ItemKeyData_ItemDataData> list = new List<Pair_ItemKeyData_ItemDataData>();

    public SDictionary_ItemKeyData_ItemDataData()
    {
    }

    /// <summary>
    /// Only the list is filled here, and the dictionary stays empty until OnAfterDeserialize runs.
    /// If the entry is not a pair array, the as-cast yields null and the List constructor throws
    /// ArgumentNullException.
    /// </summary>
    protected SDictionary_ItemKeyData_ItemDataData(SerializationInfo info, StreamingContext ctxt)
    {
        Pair_ItemKeyData_ItemDataData[] d = (info.GetValue(this.GetType().Name, typeof(Pair_ItemKeyData_ItemDataData[])) as Pair_ItemKeyData_ItemDataData[]);
        this.list = new List<Pair_ItemKeyData_ItemDataData>(d);
    }

    /// <summary>
    /// ISerializable is listed again on this class, so interface calls reach this method. It
    /// refreshes the list first, so the saved array matches the current entries.
    /// </summary>
    public new void GetObjectData(SerializationInfo info, StreamingContext ctxt)
    {
        this.OnBeforeSerialize();
        Pair_ItemKeyData_ItemDataData[] d = this.list.ToArray();
        info.AddValue(this.GetType().Name, d, typeof(Pair_ItemKeyData_ItemDataData[]));
        CDebug.Log(string.Format("List '{0}' saved", this.GetType().Name));
    }

    public void OnBeforeSerialize()
    {
        list.Clear();

        foreach (KeyValuePair<Data.ItemKeyData, Data.ItemDataData> kvp in this)
            list.Add(new Pair_ItemKeyData_ItemDataData(kvp.Key, kvp.Value));
    }

    public void OnAfterDeserialize()
    {
        this.Clear();

        for (int i = 0; i < list.Count; i++)
        {
            // On a duplicate key the first value is kept, and one entry under a default
            // ItemKeyData is added if that key is absent. For example, keys A, A, B yield A, the
            // default key and B, provided neither A nor B equals a default key.
            if (!this.ContainsKey(list[i].Key))
            {
                this.Add(list[i].Key, list[i].Value);
            }
            else if (!this.ContainsKey(new Data.ItemKeyData())) this.Add(new Data.ItemKeyData(), new Data.ItemDataData());
        }
    }
}
