/*
 * Internal extension of the public 3D polyline contract that adds appending a vertex and the
 * internal object members.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

internal interface IDb3DPolylineInternal : IDb3DPolyline,
    ICadDbObjectInternal
{
    void AppendVertex([NotNull] IDb3DPolylineVertex vertex);
}
