using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Host geometry sink for drawing in viewport coordinates.
/// </summary>
[PublicAPI]
public interface IGiViewportGeometry
{
}
