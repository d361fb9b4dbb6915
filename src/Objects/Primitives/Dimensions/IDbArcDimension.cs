namespace Galmeria.CadInterop.Objects.Primitives.Dimensions;

/// <summary>
/// Arc length dimension; the start and end params bound the span measured when IsPartial is set.
/// </summary>
[PublicAPI]
public interface IDbArcDimension : IDbDimension
{
    /// <summary>
    ///     Gets and sets the arc definition point
    /// </summary>
    CadPoint3D ArcPoint { get; set; }

    /// <summary>
    ///     Gets and sets the extension line origin point
    /// </summary>
    CadPoint3D XLine1Point { get; set; }

    /// <summary>
    ///     Gets and sets the extension line origin point
    /// </summary>
    CadPoint3D XLine2Point { get; set; }

    /// <summary>
    ///     Gets and sets the center point
    /// </summary>
    CadPoint3D CenterPoint { get; set; }

    /// <summary>
    ///     Gets and sets if arc is partial
    /// </summary>
    bool IsPartial { get; set; }

    /// <summary>
    ///     Gets and sets the parameter value for arc start
    /// </summary>
    double ArcStartParam { get; set; }

    /// <summary>
    ///     Gets and sets the parameter value for arc end
    /// </summary>
    double ArcEndParam { get; set; }

    /// <summary>
    ///     Gets and sets the existence of leader
    /// </summary>
    bool HasLeader { get; set; }

    /// <summary>
    ///     Gets and sets the first definition point
    /// </summary>
    CadPoint3D Leader1Point { get; set; }

    /// <summary>
    ///     Gets and sets the second definition point
    /// </summary>
    CadPoint3D Leader2Point { get; set; }

    /// <summary>
    ///     Gets and sets the int that indicates the type symbol used
    /// </summary>
    int ArcSymbolType { get; set; }
}
