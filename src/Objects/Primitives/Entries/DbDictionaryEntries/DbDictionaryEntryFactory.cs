/*
 * Keeps one primitives factory and hands it, along with the given dictionary and key, to each new
 * entry; every Create call makes a new entry.
 */
using JetBrains.Annotations;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbDictionaryEntries;

/// <summary>
/// Creates the entries that set objects into a dictionary.
/// </summary>
internal sealed class DbDictionaryEntryFactory : IDbDictionaryEntryFactory
{
    [NotNull]
    private readonly ICadPrimitivesFactoryInternal _cadPrimitivesFactoryInternal;

    internal DbDictionaryEntryFactory([NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
    {
        ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);
        _cadPrimitivesFactoryInternal = cadPrimitivesFactoryInternal;
    }

    [NotNull, Pure]
    public IDbDictionaryEntry<T> Create<T>([NotNull] IDbDictionaryInternal dictionaryInternal, [NotNull] string key)
        where T : class, ICadDbObject
    {
        // A null dictionary or key is refused by the entry's constructor, not here.
        return new DbDictionaryEntry<T>(_cadPrimitivesFactoryInternal, dictionaryInternal, key);
    }
}
