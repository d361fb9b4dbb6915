namespace Galmeria.CadInterop.Objects.Primitives.Dimensions;

/// <summary>
/// Diameter dimension defined by a chord point and the far chord point.
/// </summary>
[PublicAPI]
public interface IDbDiametricDimension : IDbDimension
{
    /// <summary>
    ///     Gets and sets the leader length
    /// </summary>
    double LeaderLength { get; set; }

    /// <summary>
    ///     Gets and sets the arc definition point
    /// </summary>
    CadPoint3D ChordPoint { get; set; }

    /// <summary>
    ///     Gets and sets the far chord point
    /// </summary>
    CadPoint3D FarChordPoint { get; set; }

    /// <summary>
    ///     Gets and sets the exterior arc's start angle
    /// </summary>
    double ExtArcStartAngle { get; set; }

    /// <summary>
    ///     Gets and sets the exterior arc's end angle
    /// </summary>
    double ExtArcEndAngle { get; set; }
}
