/*
 * Internal source of the two polyface-mesh factories, one for vertex entries and one for face
 * entries, both annotated as never null.
 */
namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbPolyFaceMeshEntries;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbPolyFaceMeshEntryFactoryProvider
{
    [JetBrains.Annotations.NotNull]
    DbPolyFaceMeshVertexEntryFactory ProvideVertexEntryFactory();

    [JetBrains.Annotations.NotNull]
    DbPolyFaceMeshFaceEntryFactory ProvideFaceEntryFactory();
}
