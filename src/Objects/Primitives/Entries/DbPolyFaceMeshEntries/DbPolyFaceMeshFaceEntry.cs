using JetBrains.Annotations;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbPolyFaceMeshEntries;

/// <summary>
/// Entry whose face record is appended to a polyface mesh.
/// </summary>
internal sealed class DbPolyFaceMeshFaceEntry<T> : CadDbEntryBase<T>
    where T : class, IDbFaceRecord
{
    [NotNull]
    private readonly IDbPolyFaceMeshInternal _polyFaceMeshInternal;

    internal DbPolyFaceMeshFaceEntry(
        [NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal,
        [NotNull] IDbPolyFaceMeshInternal polyFaceMeshInternal)
        : base(cadPrimitivesFactoryInternal)
    {
        ThrowIf.Argument.IsNull(polyFaceMeshInternal);
        _polyFaceMeshInternal = polyFaceMeshInternal;
    }

    private protected override void AppendToOwner(T @object)
    {
        _polyFaceMeshInternal.AppendFaceRecord(@object);
    }
}
