using JetBrains.Annotations;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableEntries;

/// <summary>
/// Creates the entries that add block table records to a block table.
/// </summary>
internal sealed class DbBlockTableEntryFactory
{
    [NotNull]
    private readonly ICadPrimitivesFactoryInternal _cadPrimitivesFactoryInternal;

    internal DbBlockTableEntryFactory([NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
    {
        ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);
        _cadPrimitivesFactoryInternal = cadPrimitivesFactoryInternal;
    }

    [NotNull, Pure]
    public CadDbEntryBase<T> Create<T>([NotNull] IDbBlockTableInternal blockTableInternal)
        where T : class, IDbBlockTableRecord
    {
        return new DbBlockTableEntry<T>(_cadPrimitivesFactoryInternal, blockTableInternal);
    }
}
