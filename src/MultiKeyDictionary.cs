/*
 * Nests one dictionary per outer key, so values are found by a key pair; the pair check never
 * throws on a missing outer key.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
	public new Dictionary<T2, T3> this[T1 key]
	{
		get
		{
			return base[key];
		}
	}

	public bool ContainsKey(T1 key1, T2 key2)
	{
		Dictionary<T2, T3> innerDictionary;
		return base.TryGetValue(key1, out innerDictionary) && innerDictionary.ContainsKey(key2);
	}
}
