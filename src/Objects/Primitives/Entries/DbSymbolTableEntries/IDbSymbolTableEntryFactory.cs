/*
 * Declares a factory for typed entries that are bound to a symbol table.
 */
using JetBrains.Annotations;


namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbSymbolTableEntries
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal interface IDbSymbolTableEntryFactory
    {
        /// <summary>
        /// T must be a class that implements IDbSymbolTableRecord, and the result is annotated as
        /// pure and non-null.
        /// </summary>
        [NotNull, Pure]
        IDbSymbolTableEntry<T> Create<T>([NotNull] IDbSymbolTableInternal symbolTableInternal)
            where T : class, IDbSymbolTableRecord;
    }
}
