namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Invisible is 0 and Visible is 1, so the default value of this enum is Invisible.
/// </summary>
[PublicAPI]
public enum Visibility
{
    /// <summary>
    ///     Drawing object is visible.
    /// </summary>
    Visible = 1,

    /// <summary>
    ///     Drawing object is invisible.
    /// </summary>
    Invisible = 0
}
