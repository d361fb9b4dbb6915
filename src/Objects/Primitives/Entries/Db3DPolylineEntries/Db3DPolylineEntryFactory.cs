using JetBrains.Annotations;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives.Entries.Db3DPolylineEntries;

/// <summary>
/// Creates the entries that append vertices to a 3D polyline.
/// </summary>
internal sealed class Db3DPolylineEntryFactory
{
    [NotNull]
    private readonly ICadPrimitivesFactoryInternal _cadPrimitivesFactoryInternal;

    internal Db3DPolylineEntryFactory([NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
    {
        ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);
        _cadPrimitivesFactoryInternal = cadPrimitivesFactoryInternal;
    }

    [NotNull, Pure]
    public CadDbEntryBase<T> Create<T>([NotNull] IDb3DPolylineInternal polylineInternal)
        where T : class, IDb3DPolylineVertex
    {
        return new Db3DPolylineEntry<T>(_cadPrimitivesFactoryInternal, polylineInternal);
    }
}
