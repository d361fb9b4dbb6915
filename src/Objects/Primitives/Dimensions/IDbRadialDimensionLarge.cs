namespace Galmeria.CadInterop.Objects.Primitives.Dimensions;

/// <summary>
///     This is the protocol interface for large radial dimension.
/// </summary>
[PublicAPI]
public interface IDbRadialDimensionLarge : IDbDimension
{
    /// <summary>
    ///     Gets and sets the dimension center point
    /// </summary>
    CadPoint3D Center { get; set; }

    /// <summary>
    ///     Gets and sets the arc definition point
    /// </summary>
    CadPoint3D ChordPoint { get; set; }

    /// <summary>
    ///     Gets and sets the override center point
    /// </summary>
    CadPoint3D OverrideCenter { get; set; }

    /// <summary>
    ///     Gets and sets the jog point
    /// </summary>
    CadPoint3D JogPoint { get; set; }

    /// <summary>
    ///     Gets and sets the jog angle
    /// </summary>
    double JogAngle { get; set; }

    /// <summary>
    ///     Sets the override center in PP coordinates
    /// </summary>
    void SetOverrideCenterPp(CadPoint3D overrideCenterPointPp);

    /// <summary>
    ///     Sets the jog point in PP coordinates
    /// </summary>
    void SetJogPointPp(CadPoint3D jogPointPp);

    /// <summary>
    ///     Sets the text point in PP coordinates
    /// </summary>
    void SetTextPositionPp(CadPoint3D textPointPp);

    /// <summary>
    ///     Gets and sets the exterior arc's start angle
    /// </summary>
    double ExtArcStartAngle { get; set; }

    /// <summary>
    ///     Gets and sets the exterior arc's end angle
    /// </summary>
    double ExtArcEndAngle { get; set; }
}
