/*
 * Declares a factory for typed entries that are bound to a block table record.
 */
using JetBrains.Annotations;


namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableRecordEntries
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal interface IDbBlockTableRecordEntryFactory
    {
        /// <summary>
        /// Annotated as pure and as never returning null; T must be a class that implements
        /// ICadDbEntity.
        /// </summary>
        [NotNull, Pure]
        IDbBlockTableRecordEntry<T> Create<T>([NotNull] IDbBlockTableRecordInternal blockTableRecordInternal)
            where T : class, ICadDbEntity;
    }
}
