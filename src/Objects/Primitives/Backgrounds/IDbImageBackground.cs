namespace Galmeria.CadInterop.Objects.Primitives.Backgrounds;

/// <summary>
/// This interface does not derive from IDbBackground, so an image background is not drawable
/// through this contract alone.
/// </summary>
[PublicAPI]
public interface IDbImageBackground
{
    /// <summary>
    ///     Gets and sets the image filename
    /// </summary>
    [JetBrains.Annotations.NotNull]
    string ImageFilename { get; set; }

    /// <summary>
    ///     Gets and sets the FitToScreen flag
    /// </summary>
    bool FitToScreen { get; set; }

    /// <summary>
    ///     Gets and sets the MaintainAspectRatio flag
    /// </summary>
    bool MaintainAspectRatio { get; set; }

    /// <summary>
    ///     Gets and sets the UseTiling flag
    /// </summary>
    bool UseTiling { get; set; }

    /// <summary>
    ///     Gets and sets the horizontal offset as a fraction of image width
    /// </summary>
    double XOffset { get; set; }

    /// <summary>
    ///     Gets and sets the vertical offset as a fraction of image height
    /// </summary>
    double YOffset { get; set; }

    /// <summary>
    ///     Gets and sets the horizontal scale
    /// </summary>
    double XScale { get; set; }

    /// <summary>
    ///     Gets and sets the vertical scale
    /// </summary>
    double YScale { get; set; }
}
