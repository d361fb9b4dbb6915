namespace Galmeria.CadInterop.Objects.Primitives.Hatch;

/// <summary>
/// Styles differ by how many interior boundary levels get hatched; Normal is the default value.
/// </summary>
[PublicAPI]
public enum HatchStyle
{
    /// <summary>
    ///     Hatches outermost level, then leaves inner areas alone.
    /// </summary>
    Normal,

    /// <summary>
    ///     Hatches outermost level, skips next level.
    /// </summary>
    Outer,

    /// <summary>
    ///     Ignores all interior boundaries.
    /// </summary>
    Ignore
}
