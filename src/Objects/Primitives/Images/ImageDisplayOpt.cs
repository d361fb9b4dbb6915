using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.Images;

/// <summary>Defines the display properties to be turned on or off.</summary>
[PublicAPI]
public enum ImageDisplayOpt
{
    /// <summary>Show or hide the image.</summary>
    Show,

    /// <summary>Always show an image, even when its environment isn't aligned with the current UCS.
    /// If False, the image will not display if the UCS normal does not align with the image normal.
    /// Even if False, for non-orthogonal normals, the display may snap to a 15 degree granularity in normal deviation.</summary>
    ShowUnAligned,

    /// <summary>If True, then the clipboundary specified with the image will be applied when the image is displayed.</summary>
    Clip,

    /// <summary>If True, bits having a value of 255 will be treated as transparent if the image format
    /// supports 8-bit transparency values. Setting to False (the default) will display the image normally.</summary>
    Transparent
}
