/*
 * Binds CadDbEntryBase<T> to one block table record. Its AppendToOwner override passes each entity
 * to that record's AppendEntity, and the primitives factory goes to the base class.
 */
using JetBrains.Annotations;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableRecordEntries;

/// <summary>
/// Entry whose entity is appended to a block table record.
/// </summary>
internal sealed class DbBlockTableRecordEntry<T> : CadDbEntryBase<T>, IDbBlockTableRecordEntry<T>
    where T : class, ICadDbEntity
{
    [NotNull]
    private readonly IDbBlockTableRecordInternal _blockTableRecordInternal;

    internal DbBlockTableRecordEntry(
        [NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal,
        [NotNull] IDbBlockTableRecordInternal blockTableRecordInternal)
        : base(cadPrimitivesFactoryInternal)
    {
        // Null is refused here, so AppendToOwner always has a record to append to.
        ThrowIf.Argument.IsNull(blockTableRecordInternal);
        _blockTableRecordInternal = blockTableRecordInternal;
    }

    private protected override void AppendToOwner(T @object)
    {
        _blockTableRecordInternal.AppendEntity(@object);
    }
}
