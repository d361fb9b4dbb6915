using JetBrains.Annotations;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbPolyFaceMeshEntries;

/// <summary>
/// Entry whose vertex is appended to a polyface mesh.
/// </summary>
internal sealed class DbPolyFaceMeshVertexEntry<T> : CadDbEntryBase<T>
    where T : class, IDbPolyFaceMeshVertex
{
    [NotNull]
    private readonly IDbPolyFaceMeshInternal _polyFaceMeshInternal;

    internal DbPolyFaceMeshVertexEntry(
        [NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal,
        [NotNull] IDbPolyFaceMeshInternal polyFaceMeshInternal)
        : base(cadPrimitivesFactoryInternal)
    {
        ThrowIf.Argument.IsNull(polyFaceMeshInternal);
        _polyFaceMeshInternal = polyFaceMeshInternal;
    }

    private protected override void AppendToOwner(T @object)
    {
        _polyFaceMeshInternal.AppendVertex(@object);
    }
}
