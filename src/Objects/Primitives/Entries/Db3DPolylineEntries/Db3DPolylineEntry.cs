using JetBrains.Annotations;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives.Entries.Db3DPolylineEntries;

/// <summary>
/// Entry whose vertex is appended after the existing vertices of a 3D polyline.
/// </summary>
internal sealed class Db3DPolylineEntry<T> : CadDbEntryBase<T>
    where T : class, IDb3DPolylineVertex
{
    [NotNull]
    private readonly IDb3DPolylineInternal _polylineInternal;

    internal Db3DPolylineEntry(
        [NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal,
        [NotNull] IDb3DPolylineInternal polylineInternal)
        : base(cadPrimitivesFactoryInternal)
    {
        ThrowIf.Argument.IsNull(polylineInternal);
        _polylineInternal = polylineInternal;
    }

    private protected override void AppendToOwner(T @object)
    {
        _polylineInternal.AppendVertex(@object);
    }
}
