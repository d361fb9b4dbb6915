namespace Galmeria.CadInterop.Objects.Primitives.Dimensions;

/// <summary>
/// Linear dimension at a chosen rotation, unlike IDbAlignedDimension.
/// </summary>
[PublicAPI]
public interface IDbRotatedDimension : IDbDimension
{
    /// <summary>
    ///     Gets and sets the first extension line origin point
    /// </summary>
    CadPoint3D XLine1Point { get; set; }

    /// <summary>
    ///     Gets and sets the second extension line origin point
    /// </summary>
    CadPoint3D XLine2Point { get; set; }

    /// <summary>
    ///     Gets and sets the dimension line location point
    /// </summary>
    CadPoint3D DimLinePoint { get; set; }

    /// <summary>
    ///     Gets and sets the oblique angle, in radians
    /// </summary>
    double Oblique { get; set; }

    /// <summary>
    ///     Gets and sets the rotation value
    /// </summary>
    double Rotation { get; set; }

    /// <summary>
    ///     Gets and sets if jog symbol should be on
    /// </summary>
    bool JogSymbolOn { get; set; }

    /// <summary>
    ///     Gets and sets the jog symbol location
    /// </summary>
    CadPoint3D JogSymbolPosition { get; set; }
}
