namespace Galmeria.CadInterop.Objects.Primitives.Backgrounds;

/// <summary>
/// Background that blends three colors, shaped by the horizon, height and rotation values below.
/// </summary>
[PublicAPI]
public interface IDbGradientBackground : IDbBackground
{
    /// <summary>
    ///     Gets and sets the top background color
    /// </summary>
    Color ColorTop { get; set; }

    /// <summary>
    ///     Gets and sets the middle background color
    /// </summary>
    Color ColorMiddle { get; set; }

    /// <summary>
    ///     Gets and sets the bottom background color
    /// </summary>
    Color ColorBottom { get; set; }

    /// <summary>
    ///     Gets and sets the horizon setting as a value from -1.0 to 1.0
    /// </summary>
    double Horizon { get; set; }

    /// <summary>
    ///     Gets and sets the height setting as a value from 0.0 to 1.0
    /// </summary>
    double Height { get; set; }

    /// <summary>
    ///     Gets and sets the rotation setting for the gradient in radians
    /// </summary>
    double Rotation { get; set; }
}
