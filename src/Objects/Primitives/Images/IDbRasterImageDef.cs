using System;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.Images;

/// <summary>Interface of IDbRasterImageDef object.</summary>
[PublicAPI]
public interface IDbRasterImageDef : ICadDbObject
{
    /// <summary>File name for the image that is currently saved with the drawing. The ActiveFileName is always copied from the
    /// SourceFileName in DwgIn and in DwgOut. These functions can set either the SourceFileName or the ActiveFileName.</summary>
    [NotNull]
    String SourceFileName { get; set; }

    /// <summary>File name for the image that is currently loaded. The SetFileName() function sets both the SourceFileName and
    /// the ActiveFileName.</summary>
    [NotNull]
    String ActiveFileName { get; set; }

    /// <summary>Number of horizontal millimeters per pixel. Used primarily for import/export and attach commands to preserve
    /// the original "window" and resolution, as drawn on paper, to pass on to the application that saved it.</summary>
    CadVector2D ResolutionMmPerPixel { get; set; }

    /// <summary>Units for the resolution in IDbRasterImageDef::Resolution.</summary>
    Units ResolutionUnits { get; set; }

    /// <summary>Requests that the image data be loaded. This is done by sending a kLoadReq request to all members of the image
    /// definition reactor vector.</summary>
    void Load();

    /// <summary>Sets the state to unloaded. This is done by sending a kUnloaded event to all members of the image definition
    /// reactor vector.</summary>
    /// <param name="modifyDatabase">True to also set the transaction's reference count to zero.</param>
    void Unload(Boolean modifyDatabase = true);

    /// <summary>Indicates whether or not the image is loaded.</summary>
    Boolean IsLoaded();

    /// <summary>Gets the size of the image.</summary>
    CadVector2D Size();

    /// <summary>Gets the number of database entities referencing this image definition.</summary>
    /// <param name="locked">True if the database is locked or the object is read only.</param>
    Int32 EntityCount(out Boolean locked);

    /// <summary>Requests that all database entities that contain images be updated. This is done by sending a kUpdateEntities
    /// request to all members of the image definition reactor vector.</summary>
    void UpdateEntities();

    /// <summary>Stores the image as an IGiRasterImage object in the IDbRasterImageDef object.</summary>
    /// <param name="image">The raster image data.</param>
    /// <param name="modifyDatabase">True to also write the object to the database. Defaults to true.</param>
    void SetImage([NotNull] IGiRasterImage image, Boolean modifyDatabase = true);
}
