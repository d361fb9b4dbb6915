namespace Galmeria.CadInterop.Objects.Primitives.Hatch;

/// <summary>
/// HatchObject is first, so it is the default value.
/// </summary>
[PublicAPI]
public enum HatchObjectType
{
    /// <summary>
    ///     (default) The object is a hatch object.
    /// </summary>
    HatchObject,

    /// <summary>
    ///     The object is a gradient object.
    /// </summary>
    GradientObject
}
