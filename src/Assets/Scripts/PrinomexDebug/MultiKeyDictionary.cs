/*
 * Two-level dictionary keyed by an outer key and then an inner key. Reading the indexer creates an
 * empty inner dictionary for an unseen outer key, while the two-key ContainsKey checks without
 * adding anything.
 */
using UnityEngine;
using System.Collections.Generic;



public class MultiKeyDictionary<T1, T2, T3> : System.Collections.Generic.Dictionary<T1, System.Collections.Generic.Dictionary<T2, T3>>
{
    public new System.Collections.Generic.Dictionary<T2, T3> this[T1 key]
    {
	get
        {
            if (!ContainsKey(key))
                Add(key, new Dictionary<T2, T3>());
            Dictionary<T2, T3> item;
            base.TryGetValue(key, out item);
            return item;
        }
    }

    public bool ContainsKey(T1 key1, T2 key2)
    {
	    Dictionary<T2, T3> item;
	    base.TryGetValue(key1, out item);
	    if (item == null) return false;
	    return item.ContainsKey(key2);
    }
}
