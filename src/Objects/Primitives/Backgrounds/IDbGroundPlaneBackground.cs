namespace Galmeria.CadInterop.Objects.Primitives.Backgrounds;

/// <summary>
/// Background made of a sky part, an underground part and a ground plane, each with its own pair of
/// colors.
/// </summary>
[PublicAPI]
public interface IDbGroundPlaneBackground : IDbBackground
{
    /// <summary>
    ///     Gets and sets the sky color at the zenith (where the sky is "over-head")
    /// </summary>
    Color ColorSkyZenith { get; set; }

    /// <summary>
    ///     Gets and sets the sky color at the horizon
    /// </summary>
    Color ColorSkyHorizon { get; set; }

    /// <summary>
    ///     Gets and sets the underground color at the same position as the
    ///     sky horizon color - directly away from the sun
    /// </summary>
    Color ColorUndergroundHorizon { get; set; }

    /// <summary>
    ///     Gets and sets the underground color at the same position as the
    ///     sky zenith color - directly beneath the sun
    /// </summary>
    Color ColorUndergroundAzimuth { get; set; }

    /// <summary>
    ///     Gets and sets the ground plane color near the horizon
    /// </summary>
    Color ColorGroundPlaneNear { get; set; }

    /// <summary>
    ///     Gets and sets the ground plane color at the far end of the plane
    /// </summary>
    Color ColorGroundPlaneFar { get; set; }
}
