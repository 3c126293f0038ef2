using System.Collections.Generic;

/// <summary>
/// A dictionary kept as two lists, so that it can be serialized.
/// </summary>
[System.Serializable]
public class ListDictionary<TKey, TValue>
{
	List<TKey> _keys = new List<TKey>();
	List<TValue> _values = new List<TValue>();

	public void Add(TKey key, TValue value)
	{
		_keys.Add(key);
		_values.Add(value);
	}

	public void Clear()
	{
		_keys.Clear();
		_values.Clear();
	}

	public Dictionary<TKey, TValue> ToDictionary()
	{
		var dictionary = new Dictionary<TKey, TValue>();
		for(int i = 0; i < _keys.Count; i++)
		{
			dictionary[_keys[i]] = _values[i];
		}
		return dictionary;
	}
}
