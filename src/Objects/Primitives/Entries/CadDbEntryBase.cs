using JetBrains.Annotations;
using Nanosoft.Scaffolding;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives.Entries;

/// <summary>
/// Holds one object created through the primitives factory until Append adds it to its owner.
/// Disposing the entry closes an appended object.
/// </summary>
/// <typeparam name="T">Public type of the held object.</typeparam>
[PublicAPI]
public abstract class CadDbEntryBase<T> : Disposable, ICadDbEntry<T>, ICadDbEntryInternal<T>
    where T : class, ICadDbObject
{
    [CanBeNull]
    private T _object;

    [CanBeNull]
    private ICadDbObjectInternal _objectInternal;

    private bool _isAppended;

    private protected CadDbEntryBase([NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
    {
        ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);
        CadPrimitivesFactoryInternal = cadPrimitivesFactoryInternal;
    }

    /// <summary>
    /// The factory that creates the objects of this entry.
    /// </summary>
    [NotNull]
    internal ICadPrimitivesFactoryInternal CadPrimitivesFactoryInternal { get; }

    ICadPrimitivesFactoryInternal ICadDbEntryInternal<T>.CadPrimitivesFactoryInternal => CadPrimitivesFactoryInternal;

    /// <summary>
    /// Makes the object the one this entry appends; it replaces an object set before. Only allowed
    /// before Append.
    /// </summary>
    internal void SetObject<TInternalObjectType>([NotNull] TInternalObjectType @object)
        where TInternalObjectType : class, T, ICadDbObjectInternal
    {
        ThrowIfDisposed();
        ThrowIf.Argument.IsNull(@object);
        ThrowIf.Precondition.Failed(!_isAppended, "The entry has already appended its object.");

        _object = @object;
        _objectInternal = @object;
    }

    void ICadDbEntryInternal<T>.SetObject<TInternalObjectType>(TInternalObjectType @object) => SetObject(@object);

    /// <summary>
    /// Adds the held object to the owner of this entry and returns it. The object stays open until
    /// the entry is disposed.
    /// </summary>
    [NotNull]
    public T Append()
    {
        ThrowIfDisposed();
        ThrowIf.Precondition.Failed(_object != null, "The entry holds no object: create one first.");
        ThrowIf.Precondition.Failed(!_isAppended, "The entry has already appended its object.");

        // The flag and the open mark are set before the owner takes the object, as the jig does,
        // so Dispose closes it even if the owner fails half way.
        _isAppended = true;
        _objectInternal.WasOpened();
        AppendToOwner(_object);

        return _object;
    }

    /// <summary>
    /// Closes the appended object and checks that it really ended up closed.
    /// </summary>
    public void CloseAndVerifyObjectIsClosed()
    {
        ThrowIf.Precondition.Failed(_isAppended, "The entry has not appended its object.");

        _object.Close();
        ThrowIf.Postcondition.Failed(!_objectInternal.IsOpen, "The appended object is still open.");
    }

    /// <summary>
    /// Adds the object to the owner of the entry (a block table record, a table, a dictionary...).
    /// </summary>
    private protected abstract void AppendToOwner([NotNull] T @object);

    protected override void FreeManagedResources()
    {
        // An object that was never appended belongs to no owner and is not closed.
        if (_isAppended)
            CloseAndVerifyObjectIsClosed();
    }
}
