/*
 * Binds CadDbEntryBase<T> to one symbol table. Its AppendToOwner override adds each record with
 * the table's Add.
 */
using JetBrains.Annotations;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbSymbolTableEntries;

/// <summary>
/// Entry whose record is added to a symbol table.
/// </summary>
internal sealed class DbSymbolTableEntry<T> : CadDbEntryBase<T>, IDbSymbolTableEntry<T>
    where T : class, IDbSymbolTableRecord
{
    [NotNull]
    private readonly IDbSymbolTableInternal _symbolTableInternal;

    internal DbSymbolTableEntry(
        [NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal,
        [NotNull] IDbSymbolTableInternal symbolTableInternal)
        : base(cadPrimitivesFactoryInternal)
    {
        // A null table is refused here, so AppendToOwner always has a table.
        ThrowIf.Argument.IsNull(symbolTableInternal);
        _symbolTableInternal = symbolTableInternal;
    }

    private protected override void AppendToOwner(T @object)
    {
        _symbolTableInternal.Add(@object);
    }
}
