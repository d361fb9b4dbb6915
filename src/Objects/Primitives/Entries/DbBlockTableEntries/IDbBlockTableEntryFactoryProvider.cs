/*
 * Internal source of the DbBlockTableEntryFactory; Provide never returns null, per its annotation.
 */
namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableEntries;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbBlockTableEntryFactoryProvider
{
    [JetBrains.Annotations.NotNull]
    DbBlockTableEntryFactory Provide();
}
