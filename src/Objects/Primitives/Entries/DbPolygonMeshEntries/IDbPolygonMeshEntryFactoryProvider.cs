/*
 * Internal source of the DbPolygonMeshEntryFactory; Provide never returns null, per its
 * annotation.
 */
namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbPolygonMeshEntries;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbPolygonMeshEntryFactoryProvider
{
    [JetBrains.Annotations.NotNull]
    DbPolygonMeshEntryFactory Provide();
}
