namespace Galmeria.CadInterop.Objects.Primitives.Backgrounds;

/// <summary>
/// Contract for a background object; it is itself drawable and can also hand out a separate
/// drawable for its context.
/// </summary>
[PublicAPI]
public interface IDbBackground : ICadDbObject, ICadDbObjectReadOnly, IGiDrawable
{
    /// <summary>
    ///     Returns a new drawable object for the context of this background object.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    IGiDrawable Drawable();
}
