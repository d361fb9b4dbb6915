/*
 * Reuses instances of T through a last-in, first-out stack: Get pops the most recently returned
 * object or constructs a new one, and Return clears an object before pushing it back.
 */
using System;
using System.Collections.Generic;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Services.Pools;

internal sealed class Pool<T> 
    where T : new()
{
    [NotNull]
    public T Get()
    {
        if (_pool.TryPop(out T? obj))
        {
            return obj;
        }

        return new T();
    }

    public void Return(T objectToReturn, [InstantHandle] Action<T> clearObjectsAction)
    {
        // A null argument throws here, so it never enters the stack.
        ThrowIf.Argument.IsNull(objectToReturn);
        ThrowIf.Argument.IsNull(clearObjectsAction);

        clearObjectsAction(objectToReturn);

        _pool.Push(objectToReturn);
    }

    [NotNull, ItemNotNull] 
    private readonly Stack<T> _pool = new();
}
