using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Kind of a 2D (or 3D-vertex) polyline: straight segments, curve-fit or spline-fit. The numbers match the host's.
/// </summary>
[PublicAPI]
public enum Poly2DType
{
    SimplePoly = 0,
    FitCurvePoly = 1,
    QuadSplinePoly = 2,
    CubicSplinePoly = 3,
}
