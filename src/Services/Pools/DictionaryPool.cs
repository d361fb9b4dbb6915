/*
 * One lazily built pool per key and value type hands out dictionaries; Return clears each one
 * before it is stacked for reuse.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Services.Pools;

internal static class DictionaryPool<TKey, TValue>
{
    [NotNull]
    public static Dictionary<TKey, TValue> Get()
    {
        return Pool.Value.Get();
    }

    public static void Return(Dictionary<TKey, TValue> objectToReturn)
    {
        Pool.Value.Return(objectToReturn, dictionary => dictionary?.Clear());
    }

    [NotNull]
    private static readonly Lazy<Pool<Dictionary<TKey, TValue>>> Pool = new(() => new Pool<Dictionary<TKey, TValue>>());
}
