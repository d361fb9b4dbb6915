/*
 * Builds GiViewportDraw values through its internal constructor; the argument is null-checked
 * here, ahead of the same check inside that constructor.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
///    Factory for creating <see cref="GiViewportDraw" /> instances.
/// </summary>
[UsedImplicitly( ImplicitUseTargetFlags.WithMembers )]
internal static class GiViewportDrawFactory
{
   [Pure]
   internal static GiViewportDraw Create( [NotNull] IGiViewportDraw viewportDraw )
   {
      Guard.ThrowIf.Argument.IsNull( viewportDraw );

      return new GiViewportDraw( viewportDraw );
   }
}
