using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A straight line segment entity of the host.
/// </summary>
[PublicAPI]
public interface IDbLine : IDbCurve
{
}
