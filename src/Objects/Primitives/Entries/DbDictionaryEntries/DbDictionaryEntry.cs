/*
 * Binds CadDbEntryBase<T> to one dictionary and one key. Its AppendToOwner override sets the
 * object into that dictionary with SetAt, under the key given at construction.
 */
using JetBrains.Annotations;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbDictionaryEntries;

/// <summary>
/// Entry whose object is set into a dictionary under one key.
/// </summary>
internal sealed class DbDictionaryEntry<T> : CadDbEntryBase<T>, IDbDictionaryEntry<T>
    where T : class, ICadDbObject
{
    [NotNull]
    private readonly IDbDictionaryInternal _dictionaryInternal;

    /// <summary>
    /// Fixed at construction, so every object this entry appends is set under the same key.
    /// </summary>
    [NotNull]
    private readonly string _key;

    internal DbDictionaryEntry(
        [NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal,
        [NotNull] IDbDictionaryInternal dictionaryInternal,
        [NotNull] string key)
        : base(cadPrimitivesFactoryInternal)
    {
        ThrowIf.Argument.IsNull(dictionaryInternal);
        // Only a null key is refused here.
        ThrowIf.Argument.IsNull(key);
        _dictionaryInternal = dictionaryInternal;
        _key = key;
    }

    private protected override void AppendToOwner(T @object)
    {
        _dictionaryInternal.SetAt(_key, @object);
    }
}
