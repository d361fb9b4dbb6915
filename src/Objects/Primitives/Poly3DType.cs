using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Kind of a 3D polyline: straight segments or a spline fit. The numbers match the host's.
/// </summary>
[PublicAPI]
public enum Poly3DType
{
    SimplePoly = 0,
    QuadSplinePoly = 1,
    CubicSplinePoly = 2,
}
