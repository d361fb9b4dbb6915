using JetBrains.Annotations;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableEntries;

/// <summary>
/// Entry whose block table record is added to a block table.
/// </summary>
internal sealed class DbBlockTableEntry<T> : CadDbEntryBase<T>
    where T : class, IDbBlockTableRecord
{
    [NotNull]
    private readonly IDbBlockTableInternal _blockTableInternal;

    internal DbBlockTableEntry(
        [NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal,
        [NotNull] IDbBlockTableInternal blockTableInternal)
        : base(cadPrimitivesFactoryInternal)
    {
        ThrowIf.Argument.IsNull(blockTableInternal);
        _blockTableInternal = blockTableInternal;
    }

    private protected override void AppendToOwner(T @object)
    {
        _blockTableInternal.Add(@object);
    }
}
