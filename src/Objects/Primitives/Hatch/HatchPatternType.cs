namespace Galmeria.CadInterop.Objects.Primitives.Hatch;

/// <summary>
/// Only PreDefined uses a named built-in pattern; the other two kinds generate the hatch from
/// parameters or a custom definition.
/// </summary>
[PublicAPI]
public enum HatchPatternType
{
    /// <summary>
    ///     Generates the hatch from specified parameters.
    /// </summary>
    UserDefined,

    /// <summary>
    ///     Uses one of the predefined hatch patterns.
    /// </summary>
    PreDefined,

    /// <summary>
    ///     Generates the hatch from Custom pattern definition.
    /// </summary>
    CustomDefined
}
