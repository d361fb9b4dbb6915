using JetBrains.Annotations;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbPolyFaceMeshEntries;

/// <summary>
/// Creates the entries that append face records to a polyface mesh.
/// </summary>
internal sealed class DbPolyFaceMeshFaceEntryFactory
{
    [NotNull]
    private readonly ICadPrimitivesFactoryInternal _cadPrimitivesFactoryInternal;

    internal DbPolyFaceMeshFaceEntryFactory([NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
    {
        ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);
        _cadPrimitivesFactoryInternal = cadPrimitivesFactoryInternal;
    }

    [NotNull, Pure]
    public CadDbEntryBase<T> Create<T>([NotNull] IDbPolyFaceMeshInternal polyFaceMeshInternal)
        where T : class, IDbFaceRecord
    {
        return new DbPolyFaceMeshFaceEntry<T>(_cadPrimitivesFactoryInternal, polyFaceMeshInternal);
    }
}
