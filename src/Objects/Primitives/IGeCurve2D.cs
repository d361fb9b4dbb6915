using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Host 2D curve, such as an edge of a hatch loop.
/// </summary>
[PublicAPI]
public interface IGeCurve2D
{
}
