/*
 * Declares a graphics node that refers back to its drawable and can clear that reference.
 */
#region Usings

using JetBrains.Annotations;

using Galmeria.CadInterop.Objects.Primitives;

#endregion

namespace Galmeria.CadInterop.Objects;

[PublicAPI]
public interface IGsNode
{
    IGiDrawable Drawable { get; }

    void SetDrawableNull();
}
