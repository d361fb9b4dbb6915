/*
 * Internal source of the DbBlockTableRecordEntryFactory; Provide never returns null, per its
 * annotation on the method.
 */
namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableRecordEntries;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbBlockTableRecordEntryFactoryProvider
{
    [JetBrains.Annotations.NotNull]
    DbBlockTableRecordEntryFactory Provide();
}
