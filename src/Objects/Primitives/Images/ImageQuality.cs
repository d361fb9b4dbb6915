using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.Images;

/// <summary>Level of image quality. This setting can be used to control the rendering performance of raster images displayed
/// in the model space.</summary>
[PublicAPI]
public enum ImageQuality
{
    /// <summary>Invalid</summary>
    Invalid,

    /// <summary>Image resampling is turned off and raster images can be displayed without clipping. This mode guarantees faster
    /// rendering performance.</summary>
    Draft,

    /// <summary>High quality image resampling is enabled and raster images can be displayed without clipping. In this mode,
    /// renderings can become very slow.</summary>
    High
}
