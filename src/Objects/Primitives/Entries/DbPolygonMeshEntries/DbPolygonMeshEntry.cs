using JetBrains.Annotations;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbPolygonMeshEntries;

/// <summary>
/// Entry whose vertex is appended to a polygon mesh.
/// </summary>
internal sealed class DbPolygonMeshEntry<T> : CadDbEntryBase<T>
    where T : class, IDbPolygonMeshVertex
{
    [NotNull]
    private readonly IDbPolygonMeshInternal _polygonMeshInternal;

    internal DbPolygonMeshEntry(
        [NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal,
        [NotNull] IDbPolygonMeshInternal polygonMeshInternal)
        : base(cadPrimitivesFactoryInternal)
    {
        ThrowIf.Argument.IsNull(polygonMeshInternal);
        _polygonMeshInternal = polygonMeshInternal;
    }

    private protected override void AppendToOwner(T @object)
    {
        _polygonMeshInternal.AppendVertex(@object);
    }
}
