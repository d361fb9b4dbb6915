using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A curve entity of the host: the common base of lines, arcs, circles, ellipses, splines and polylines.
/// </summary>
[PublicAPI]
public interface IDbCurve : ICadDbEntity
{
}
