/*
 * Keeps one primitives factory and gives it to every entry it makes. Each Create call returns a
 * new entry bound to the record passed in and leaves the factory unchanged.
 */
using JetBrains.Annotations;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableRecordEntries;

/// <summary>
/// Creates the entries that append entities to a block table record.
/// </summary>
internal sealed class DbBlockTableRecordEntryFactory : IDbBlockTableRecordEntryFactory
{
    [NotNull]
    private readonly ICadPrimitivesFactoryInternal _cadPrimitivesFactoryInternal;

    internal DbBlockTableRecordEntryFactory([NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
    {
        ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);
        _cadPrimitivesFactoryInternal = cadPrimitivesFactoryInternal;
    }

    [NotNull, Pure]
    public IDbBlockTableRecordEntry<T> Create<T>([NotNull] IDbBlockTableRecordInternal blockTableRecordInternal)
        where T : class, ICadDbEntity
    {
        // A null record is refused by the entry's constructor, not here.
        return new DbBlockTableRecordEntry<T>(_cadPrimitivesFactoryInternal, blockTableRecordInternal);
    }
}
