using JetBrains.Annotations;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbPolygonMeshEntries;

/// <summary>
/// Creates the entries that append vertices to a polygon mesh.
/// </summary>
internal sealed class DbPolygonMeshEntryFactory
{
    [NotNull]
    private readonly ICadPrimitivesFactoryInternal _cadPrimitivesFactoryInternal;

    internal DbPolygonMeshEntryFactory([NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
    {
        ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);
        _cadPrimitivesFactoryInternal = cadPrimitivesFactoryInternal;
    }

    [NotNull, Pure]
    public CadDbEntryBase<T> Create<T>([NotNull] IDbPolygonMeshInternal polygonMeshInternal)
        where T : class, IDbPolygonMeshVertex
    {
        return new DbPolygonMeshEntry<T>(_cadPrimitivesFactoryInternal, polygonMeshInternal);
    }
}
