using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.Images;

/// <summary>Interface of database raster variables object.
/// The raster variable object controls the display of rasters in the model space.</summary>
[PublicAPI]
public interface IDbRasterVariables : ICadDbObject
{
    /// <summary>Controls the display of the image border.</summary>
    FrameSettings ImageFrame { get; set; }

    /// <summary>Controls the image resampling quality.</summary>
    ImageQuality ImageQuality { get; set; }

    /// <summary>Resolution units for image placement.</summary>
    Units UserScale { get; set; }
}
