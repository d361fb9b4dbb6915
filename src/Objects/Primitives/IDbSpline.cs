using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A spline curve entity of the host.
/// </summary>
[PublicAPI]
public interface IDbSpline : IDbCurve
{
}
