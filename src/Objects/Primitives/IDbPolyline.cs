using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A lightweight (optimized 2D) polyline entity of the host.
/// </summary>
[PublicAPI]
public interface IDbPolyline : IDbCurve
{
}
