namespace Galmeria.CadInterop.Objects.Primitives.Dimensions;

/// <summary>
///     This is the protocol interface for angular dimensions.
/// </summary>
[PublicAPI]
public interface IDb2LineAngularDimension
{
    /// <summary>
    ///     Gets and sets the dimension arc point
    /// </summary>
    CadPoint3D ArcPoint { get; set; }

    /// <summary>
    ///     Gets and sets the first angle's start point
    /// </summary>
    CadPoint3D XLine1Start { get; set; }

    /// <summary>
    ///     Gets and sets the first angle's end point
    /// </summary>
    CadPoint3D XLine1End { get; set; }

    /// <summary>
    ///     Gets and sets the second angle's start point
    /// </summary>
    CadPoint3D XLine2Start { get; set; }

    /// <summary>
    ///     Gets and sets the second angle's end point
    /// </summary>
    CadPoint3D XLine2End { get; set; }

    /// <summary>
    ///     Gets and sets extended arc setting
    /// </summary>
    bool ExtArcOn { get; set; }
}
