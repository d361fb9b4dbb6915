namespace Galmeria.CadInterop.Objects.Primitives.Hatch;

/// <summary>
///     Gets and sets the gradient pattern type of the gradient
///     object (Note: This is called only for the gradient object).
///     These types are used with the getGradientName(),
///     setGradientName() methods.
/// </summary>
[PublicAPI]
public enum GradientPatternType
{
    /// <summary>
    ///     Pre-defined gradient types
    /// </summary>
    PreDefinedGradient,

    /// <summary>
    ///     User-defined gradient types
    /// </summary>
    UserDefinedGradient
}
