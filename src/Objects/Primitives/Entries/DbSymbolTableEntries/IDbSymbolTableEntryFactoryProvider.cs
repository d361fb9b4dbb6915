/*
 * Internal source of the DbSymbolTableEntryFactory; Provide never returns null, per its
 * annotation.
 */
namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbSymbolTableEntries;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbSymbolTableEntryFactoryProvider
{
    [JetBrains.Annotations.NotNull]
    DbSymbolTableEntryFactory Provide();
}
