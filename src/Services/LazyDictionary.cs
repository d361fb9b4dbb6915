/*
 * Holds key-value pairs in a Dictionary that is created only when Add first runs. Lookups,
 * removal, Values and enumeration check IsInitialized first, so they never create it and return
 * empty results or false until something is added. Add, TryAdd and the lookups reject null keys
 * through Guard, and Add also rejects null values.
 */
using System.Collections;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Services;

internal sealed class LazyDictionary<TKey, TValue>
{
    [NotNull]
    private static readonly ICollection<TValue> EmptyValueCollection = Array.Empty<TValue>();
    private IDictionary<TKey, TValue> _dictionaryImplementation;

    /// <summary>
    /// Only Add reaches this getter before the dictionary exists, so only Add creates it.
    /// </summary>
    [NotNull]
    private IDictionary<TKey, TValue> DictionaryImplementation =>
        _dictionaryImplementation ??= new Dictionary<TKey, TValue>();

    public bool IsInitialized => _dictionaryImplementation != null;

    public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
    {
        /*
         * enumerator over uninitialized dictionary (_dictionaryImplementation == null):
         * does not initialize _dictionaryImplementation property
         */
        if (!IsInitialized)
        {
            return Enumerable.Empty<KeyValuePair<TKey, TValue>>().GetEnumerator();
        }

        return DictionaryImplementation.GetEnumerator();
    }

    public void Add(TKey key, TValue value)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        Guard.ThrowIf.Argument.IsNull(key, nameof(key));
        DictionaryImplementation.Add(key, value);
    }

    public bool TryAdd(TKey key, TValue value)
    {
        // Checking first makes a duplicate key return false instead of letting Dictionary.Add
        // throw.
        if (ContainsKey(key))
        {
            return false;
        }

        Add(key, value);
        return true;
    }

    private bool ContainsKey(TKey key)
    {
        Guard.ThrowIf.Argument.IsNull(key, nameof(key));
        return IsInitialized && DictionaryImplementation.ContainsKey(key);
    }

    public void Remove([NotNull] TKey key)
    {
        Guard.ThrowIf.Argument.IsNull(key, nameof(key));
        if (IsInitialized)
        {
            DictionaryImplementation.Remove(key);
        }
    }

    public bool TryGetValue(TKey key, out TValue value)
    {
        Guard.ThrowIf.Argument.IsNull(key, nameof(key));
        // The short-circuit below skips the out assignment when uninitialized, so value must be
        // set here.
        value = default;

        return IsInitialized && DictionaryImplementation.TryGetValue(key, out value);
    }

    /// <summary>
    /// Before any Add, callers get one shared empty array.
    /// </summary>
    [NotNull]
    public ICollection<TValue> Values =>
        IsInitialized ? DictionaryImplementation.Values : EmptyValueCollection;

    /// <summary>
    /// A missing key throws KeyNotFoundException carrying the key's ToString text.
    /// </summary>
    [NotNull]
    public TValue GetOrThrow([NotNull] TKey key)
        => TryGetValue(key, out var value) ? value : throw new KeyNotFoundException(key.ToString());
}
