/*
 * Wraps a List or a Dictionary in serializable fields, because Unity's serializer does not store
 * dictionaries. The dictionary wrapper copies its entries into parallel keys and values lists just
 * before serialization. After deserialization it rebuilds a fresh dictionary from those lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EVVANOR
{
    [Serializable]
    public class SerializationList<T>
    {
        [SerializeField]
        private List<T> target;

        public List<T> ToList() { return target; }

        public SerializationList(List<T> target)
        {
            this.target = target;
        }
    }

    [Serializable]
    public class SerializationDictionary<TKey, TValue> :  ISerializationCallbackReceiver
    {
        [SerializeField]
        public List<TKey> keys;
        [SerializeField]
        public List<TValue> values;

        private Dictionary<TKey, TValue> target;

        public Dictionary<TKey, TValue> ToDictionary() { return target; }

        public SerializationDictionary(Dictionary<TKey, TValue> target)
        {
            this.target = target;
        }

        // ISerializationCallbackReceiver Interface
        public void OnBeforeSerialize()
        {
            // Both lists come from the same dictionary, so keys[i] pairs with values[i].
            keys = new List<TKey>(target.Keys);
            values = new List<TValue>(target.Values);
        }


        public void OnAfterDeserialize()
        {
            // Only min(keys, values) pairs are rebuilt, e.g. 3 keys and 2 values give 2 entries; a
            // duplicate key is logged and rethrown.
            var count = System.Math.Min(keys.Count, values.Count);
            target = new Dictionary<TKey, TValue>(count);
            for (var i = 0; i < count; ++i)
            {
                try
                {
                    target.Add(keys[i], values[i]);
                }
                catch (Exception e)
                {
                    Debug.Log("----------->: " + keys[i] + " " + e);
                    throw;
                }
            }
        }

    }
}
