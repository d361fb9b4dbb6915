using JetBrains.Annotations;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbPolyFaceMeshEntries;

/// <summary>
/// Creates the entries that append vertices to a polyface mesh.
/// </summary>
internal sealed class DbPolyFaceMeshVertexEntryFactory
{
    [NotNull]
    private readonly ICadPrimitivesFactoryInternal _cadPrimitivesFactoryInternal;

    internal DbPolyFaceMeshVertexEntryFactory([NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
    {
        ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);
        _cadPrimitivesFactoryInternal = cadPrimitivesFactoryInternal;
    }

    [NotNull, Pure]
    public CadDbEntryBase<T> Create<T>([NotNull] IDbPolyFaceMeshInternal polyFaceMeshInternal)
        where T : class, IDbPolyFaceMeshVertex
    {
        return new DbPolyFaceMeshVertexEntry<T>(_cadPrimitivesFactoryInternal, polyFaceMeshInternal);
    }
}
