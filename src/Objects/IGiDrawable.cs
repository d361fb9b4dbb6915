/*
 * Declares what the graphics system needs from a drawable: its persistence, id, DrawableType and
 * graphics node, plus hooks that set drawing traits and return viewport-draw flags.
 */
#region Usings

using JetBrains.Annotations;

using Galmeria.CadInterop.Objects.Primitives;

#endregion

namespace Galmeria.CadInterop.Objects;

[PublicAPI]
public interface IGiDrawable
{
    #region Instance members

    bool IsPersistent { get; }

    ObjectId ObjectId { get; }

    DrawableType DrawableType { get; }

    [NotNull]
    IGsNode GsNode { get; set; }

    int SetAttributes([NotNull] IGiDrawableTraits traits);

    ushort ViewportDrawLogicalFlags([NotNull] IGiViewportDraw viewportDraw);
    #endregion
}
