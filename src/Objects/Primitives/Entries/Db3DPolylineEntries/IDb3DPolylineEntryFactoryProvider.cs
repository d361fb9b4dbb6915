/*
 * Internal source of the Db3DPolylineEntryFactory; Provide never returns null, per its annotation.
 */
namespace Galmeria.CadInterop.Objects.Primitives.Entries.Db3DPolylineEntries;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDb3DPolylineEntryFactoryProvider
{
    [JetBrains.Annotations.NotNull]
    Db3DPolylineEntryFactory Provide();
}
