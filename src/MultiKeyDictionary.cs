/*
 * Maps a pair of keys to a value by nesting an inner dictionary under each outer key.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            // Reading a missing outer key adds an empty inner dictionary, so lookups through this
            // indexer grow the outer dictionary.
            if (!base.ContainsKey(key))
                base.Add(key, new Dictionary<T2, T3>());
            base.TryGetValue(key, out Dictionary<T2, T3> inner);
            return inner;
        }
    }
    public bool ContainsKey(T1 key1, T2 key2)
    {
        base.TryGetValue(key1, out Dictionary<T2, T3> inner);
        if (inner == null)
            return false;
        return inner.ContainsKey(key2);
    }
}
