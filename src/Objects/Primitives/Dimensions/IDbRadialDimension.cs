namespace Galmeria.CadInterop.Objects.Primitives.Dimensions;

/// <summary>
/// Radius dimension from a center and a chord point; the extension arc angles bound the extra arc.
/// </summary>
[PublicAPI]
public interface IDbRadialDimension : IDbDimension
{
    /// <summary>
    ///     Gets and sets the leader length
    /// </summary>
    double LeaderLength { get; set; }

    /// <summary>
    ///     Gets and sets the dimension center point
    /// </summary>
    CadPoint3D Center { get; set; }

    /// <summary>
    ///     Gets and sets the arc definition point
    /// </summary>
    CadPoint3D ChordPoint { get; set; }

    /// <summary>
    ///     Gets and sets the exterior arc's start angle
    /// </summary>
    double ExtArcStartAngle { get; set; }

    /// <summary>
    ///     Gets and sets the exterior arc's end angle
    /// </summary>
    double ExtArcEndAngle { get; set; }
}
