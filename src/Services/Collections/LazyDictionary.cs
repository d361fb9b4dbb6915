/*
 * Wraps a dictionary that is rented from DictionaryPool on first use through
 * DictionaryImplementation. Lookups, removal, Values and enumeration check IsInitialized first, so
 * they do not rent and return empty or false results instead. Add and TryAdd rent the dictionary.
 * Dispose returns the rented dictionary to the pool.
 */
using System.Collections;
using JetBrains.Annotations;
using Galmeria.CadInterop.Services.Pools;

using Guard;

namespace Galmeria.CadInterop.Services.Collections;

/// <summary>
/// An <see cref="Dictionary{TKey,TValue}"/> which does not allocate until it is actually needed.
/// </summary>
internal sealed class LazyDictionary<TKey, TValue> :
	IDisposable
{
	private Dictionary<TKey, TValue>?	_dictionaryImplementation;

	/// <summary>
	/// Reading this property rents a dictionary the first time, so any check that must not allocate
	/// has to use IsInitialized.
	/// </summary>
	[NotNull]
	private Dictionary<TKey, TValue>	DictionaryImplementation	=>
		_dictionaryImplementation ??= DictionaryPool<TKey, TValue>.Get();

	private bool						IsInitialized				=> _dictionaryImplementation is not null;

	[NotNull]
	private static readonly
	ICollection<TValue>	EmptyValueCollection	= Array.Empty<TValue>();

	[NotNull]
	private static readonly
	IEnumerable<KeyValuePair<TKey, TValue>> EmptyEnumerable = Enumerable.Empty<KeyValuePair<TKey, TValue>>();

	public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() =>
		IsInitialized ? DictionaryImplementation.GetEnumerator() : EmptyEnumerable.GetEnumerator();


	public void Add(TKey key, TValue value)
	{
		Guard.ThrowIf.Argument.IsNull(value);
		Guard.ThrowIf.Argument.IsNull(key);
		DictionaryImplementation.Add(key, value);
	}

	public bool TryAdd(TKey key, TValue value)
	{
		// An existing key gives false here instead of the exception Add would throw.
		if (ContainsKey(key))
			return false;

		Add(key, value);
		return true;
	}

	private bool ContainsKey(TKey key)
	{
		Guard.ThrowIf.Argument.IsNull(key);
		return IsInitialized && DictionaryImplementation.ContainsKey(key);
	}


	public void	Remove([NotNull]TKey key)
	{
		Guard.ThrowIf.Argument.IsNull(key);
		if (IsInitialized)
			DictionaryImplementation.Remove(key);
	}

	public bool TryGetValue(TKey key, out TValue value)
	{
		Guard.ThrowIf.Argument.IsNull(key);
		// The out value must be set before the short-circuit, because when nothing is rented the
		// inner lookup is skipped and default is returned.
		value = default !;
		return IsInitialized && DictionaryImplementation.TryGetValue(key, out value);
	}

	[NotNull]
	public ICollection<TValue>	Values	=>
		IsInitialized ? DictionaryImplementation.Values : EmptyValueCollection;

	[NotNull]
	public TValue GetOrThrow([NotNull] TKey key)
	{
		if (TryGetValue(key, out var result))
			return result;
		throw new KeyNotFoundException(key.ToString());
	}

	/// <inheritdoc />
	public void Dispose()
	{
		if (IsInitialized)
			DictionaryPool<TKey, TValue>.Return(DictionaryImplementation);
	}
}
