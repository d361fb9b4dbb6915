namespace Galmeria.CadInterop.Objects.Primitives.Dimensions;

/// <summary>
///     This is the protocol interface for ordinate dimensions.
/// </summary>
[PublicAPI]
public interface IDbOrdinateDimension : IDbDimension
{
    /// <summary>
    ///     Gets if the origin will be found using x-axis
    /// </summary>
    bool IsUsingXAxis { get; }

    /// <summary>
    ///     Gets if the origin will be found using y-axis
    /// </summary>
    bool IsUsingYAxis { get; }

    /// <summary>
    ///     Gets and sets the origin
    /// </summary>
    CadPoint3D Origin { get; set; }

    /// <summary>
    ///     Gets and sets the defining point
    /// </summary>
    CadPoint3D DefiningPoint { get; set; }

    /// <summary>
    ///     Gets and sets the endpoint of the leader
    /// </summary>
    CadPoint3D LeaderEndPoint { get; set; }

    /// <summary>
    ///     Uses x-axis for y-measuring, modify originAndPosition Flag
    /// </summary>
    void UseXAxis();

    /// <summary>
    ///     Uses y-axis for x-measuring, modify originAndPosition Flag
    /// </summary>
    void UseYAxis();
}
