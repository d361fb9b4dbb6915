/*
 * One lazily built pool per element type hands out lists; Return clears each list, so a later Get
 * caller receives it empty.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Services.Pools;

internal static class ListPool<T>
{
    [NotNull]
    public static List<T> Get()
    {
        return Pool.Value.Get();
    }

    public static void Return(List<T> objectToReturn)
    {
        Pool.Value.Return(objectToReturn, list => list?.Clear());
    }

    [NotNull]
    private static readonly Lazy<Pool<List<T>>> Pool = new(() => new Pool<List<T>>());
}
