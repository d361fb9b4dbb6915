/*
 * Internal source of the DbDictionaryEntryFactory; Provide never returns null, per its annotation.
 */
namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbDictionaryEntries;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbDictionaryEntryFactoryProvider
{
    [JetBrains.Annotations.NotNull]
    DbDictionaryEntryFactory Provide();
}
