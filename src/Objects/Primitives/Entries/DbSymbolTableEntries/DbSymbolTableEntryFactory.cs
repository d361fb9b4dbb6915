/*
 * Keeps one primitives factory and gives it to every entry it makes; each Create call returns a
 * new entry bound to the symbol table passed in.
 */
using JetBrains.Annotations;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbSymbolTableEntries;

/// <summary>
/// Creates the entries that add records to a symbol table.
/// </summary>
internal sealed class DbSymbolTableEntryFactory : IDbSymbolTableEntryFactory
{
    [NotNull]
    private readonly ICadPrimitivesFactoryInternal _cadPrimitivesFactoryInternal;

    internal DbSymbolTableEntryFactory([NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
    {
        ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);
        _cadPrimitivesFactoryInternal = cadPrimitivesFactoryInternal;
    }

    [NotNull, Pure]
    public IDbSymbolTableEntry<T> Create<T>([NotNull] IDbSymbolTableInternal symbolTableInternal)
        where T : class, IDbSymbolTableRecord
    {
        // A null table is refused by the entry's constructor, not here.
        return new DbSymbolTableEntry<T>(_cadPrimitivesFactoryInternal, symbolTableInternal);
    }
}
