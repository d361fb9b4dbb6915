using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Host drawing context passed to an object's viewport-dependent drawing.
/// </summary>
[PublicAPI]
public interface IGiViewportDraw
{
    [NotNull]
    IGiViewport Viewport();

    [NotNull]
    IGiSubEntityTraits SubEntityTraits();

    [NotNull]
    IGiContext Context();

    [NotNull]
    IGiViewportGeometry ViewportGeometry();
}
