// Stand-in for the maker's common library (write-protected constant dictionary).
using System.Collections;

namespace Nanosoft.Collections.WriteProtected.Constant.Dictionary;

/// <summary>
/// A dictionary that can't be changed once built.
/// </summary>
public readonly struct ConstantDictionary<TKey, TValue> : IReadOnlyDictionary<TKey, TValue>
{
	private readonly Dictionary<TKey, TValue> _items;

	internal ConstantDictionary(Dictionary<TKey, TValue> items) => _items = items;

	public int Count => _items.Count;
	public TValue this[TKey key] => _items[key];
	public IEnumerable<TKey> Keys => _items.Keys;
	public IEnumerable<TValue> Values => _items.Values;
	public bool ContainsKey(TKey key) => _items.ContainsKey(key);
	public bool TryGetValue(TKey key, out TValue value) => _items.TryGetValue(key, out value);
	public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => _items.GetEnumerator();
	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

public static class ConstantDictionary
{
	public static ConstantDictionary<TKey, TValue> ToConstantDictionary<T, TKey, TValue>(this IEnumerable<T> items,
		Func<T, TKey> keySelector, Func<T, TValue> valueSelector)
		=> new(items.ToDictionary(keySelector, valueSelector));
}
