using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Host drawing context passed to an object's world (viewport-independent) drawing.
/// </summary>
[PublicAPI]
public interface IGiWorldDraw
{
}
