namespace Galmeria.CadInterop.Objects.Primitives.Dimensions;

/// <summary>
/// Angle given by a center point and two extension line points, with an arc point for placement.
/// </summary>
[PublicAPI]
public interface IDb3PointAngularDimension : IDbDimension
{
    /// <summary>
    ///     Gets and sets the dimension arc point
    /// </summary>
    CadPoint3D ArcPoint { get; set; }

    /// <summary>
    ///     Gets and sets the dimension line first definition point
    /// </summary>
    CadPoint3D XLine1Point { get; set; }

    /// <summary>
    ///     Gets and sets the dimension line first end point
    /// </summary>
    CadPoint3D XLine2Point { get; set; }

    /// <summary>
    ///     Gets and sets the dimension center point
    /// </summary>
    CadPoint3D CenterPoint { get; set; }

    /// <summary>
    ///     Gets and sets extended arc setting
    /// </summary>
    bool ExtArcOn { get; set; }
}
