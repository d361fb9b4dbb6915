/*
 * Wraps an IGiViewportDraw in a stack-only ref struct whose methods forward each call to it.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

[PublicAPI]
public readonly ref struct GiViewportDraw
{
   [NotNull]
   private readonly IGiViewportDraw _viewportDraw;

   internal GiViewportDraw([NotNull] IGiViewportDraw viewportDraw)
   {
      Guard.ThrowIf.Argument.IsNull( viewportDraw );

      _viewportDraw = viewportDraw;
      // The viewport is wrapped once here, so the Viewport property returns that snapshot rather
      // than asking the wrapped object again.
      Viewport = new GiViewport( _viewportDraw.Viewport() );
   }

   [NotNull]
   public IGiSubEntityTraits SubEntityTraits()
   {
      return _viewportDraw.SubEntityTraits();
   }

   [NotNull]
   public IGiContext Context()
   {
      return _viewportDraw.Context();
   }

   [NotNull]
   public IGiViewportGeometry ViewportGeometry()
   {
      return _viewportDraw.ViewportGeometry();
   }

   public GiViewport Viewport { get; }
}
