using System;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.Images;

/// <summary>Interface of object IDbRasterImage describes an instance of an image with all its characteristics and properties.
/// The other object IDbRasterImageDef defines how to load and process the raster data as provided by the application.</summary>
[PublicAPI]
public interface IDbRasterImage : IDbImage
{
    /// <summary>Defines the image definition (the ObjectId of IDbRasterImageDef). The definition that constitutes the source for
    /// the raster data is associated with a reactor instance which lies outside the database. The definition has to be attached
    /// to that external reactor. Before disposing the application must resolve this link with the database and ensure that the
    /// definition gets erased from the database. The external reactor, which defines the source, is attached to the ObjectId of
    /// the IDbRasterImageDef in another hash table.</summary>
    ObjectId ImageDefId { get; set; }

    /// <summary>Defines the image definition reactor (the ObjectId of IDbRasterImageDefReactor).</summary>
    ObjectId ReactorId { get; set; }

    /// <summary>Scale of the model application units.</summary>
    CadVector2D Scale { get; }

    /// <summary>Type of clip boundary.</summary>
    ClipBoundaryType ClipBoundaryType { get; }

    /// <summary>True if the image is clipped.</summary>
    Boolean IsClipped { get; }

    /// <summary>Brightness of the image. A value of 50 represents normal brightness. The valid range is 0 to 100.</summary>
    Char Brightness { get; set; }

    /// <summary>Contrast of the image. A value of 50 represents normal contrast. The valid range is 0 to 100.</summary>
    Char Contrast { get; set; }

    /// <summary>Fade of the image. A value of 0 represents normal fade. The valid range is 0 to 100.</summary>
    Char Fade { get; set; }

    /// <summary>Specifies whether the clip boundary will clip the portion inside or outside the boundary.</summary>
    Boolean IsClipInverted { get; set; }

    /// <summary>Sets the orientation of the image by setting the location and vectors at origin and for the edges of the image.
    /// The image is rotated and not sheared. That is, the uCorner and vOnPlane must be orthogonal to each other (otherwise, they
    /// will be adjusted to make sure that they are orthogonal).</summary>
    /// <param name="origin">Point that will be placed at the lower left corner of the image pixel (0,0).</param>
    /// <param name="uCorner">If it points away from the origin, the image will be right handed, and if it points towards the origin
    /// the image will be left handed.</param>
    /// <param name="vOnPlane">If it points away from the origin, the image will be upside down, and if it points towards the origin
    /// the image will be normal side up.</param>
    /// <returns>True if the orientation is set successfully.</returns>
    Boolean SetOrientation(CadPoint3D origin, CadVector3D uCorner, CadVector3D vOnPlane);

    /// <summary>Gets the orientation of the image.</summary>
    /// <param name="origin">Point that will be placed at the lower left corner of the image pixel (0,0).</param>
    /// <param name="u">If it points away from the origin, the image will be right handed, and if it points towards the origin
    /// the image will be left handed.</param>
    /// <param name="v">If it points away from the origin, the image will be upside down, and if it points towards the origin
    /// the image will be normal side up.</param>
    void GetOrientation(out CadPoint3D origin, out CadVector3D u, out CadVector3D v);

    /// <summary>Gets the size of the image in units of modelling space.</summary>
    /// <param name="getCachedValue">True - returns the value stored locally in the object.
    /// False - queries the image definition to determine the size of the image.</param>
    /// <returns>The size of the image in units of the model.</returns>
    CadVector2D ImageSize(Boolean getCachedValue = false);

    /// <summary>Sets the clip boundary to the whole image and sets the clip type to rectangular.</summary>
    /// <param name="size">The image size.</param>
    void SetClipBoundaryToWholeImage(CadVector2D size);

    /// <summary>Set the clip boundary to clip some of the image with a rectangular or polygonal boundary.</summary>
    /// <param name="type">The clip boundary type. Must be ClipBoundaryType.Poly for a polygon boundary and
    /// ClipBoundaryType.Rect for a rectangular boundary.</param>
    /// <param name="points">Array of points: The clip boundaries are always 2d points defined in the image unit space
    /// (i.e. 1 x 1 with the lower left corner at the origin). There are two points for a rectangular boundary
    /// (lower left and upper right) and any number for a polygon.</param>
    void SetClipBoundary(ClipBoundaryType type, CadPoint2D[] points);

    /// <summary>Gets the clip boundary. The clip boundaries are always 2d points defined in the image unit space (i.e. 1 x 1
    /// with the lower left corner at the origin). There are two points for a rectangular boundary (lower left and upper right)
    /// and any number for a polygon. Only works on images that are clipped. If the image is not clipped, then no constraints
    /// are added, and the function returns an empty array.</summary>
    [NotNull]
    CadPoint2D[] ClipBoundary();

    /// <summary>Gets the vertices of the image, in order: lower left, lower right, upper left, upper right.</summary>
    [NotNull]
    CadPoint3D[] GetVertices();

    /// <summary>Calculates the transformation that will convert points in image pixel space (measured in pixels from the lower
    /// left of the image) to model space (expressed in image modelling space units) according to the current orientation.</summary>
    CadMatrix3D GetPixelToModelTransform();

    /// <summary>Turns certain display properties on or off.</summary>
    /// <param name="option">The display property to be checked.</param>
    /// <param name="value">True to turn the property on.</param>
    void SetDisplayOpt(ImageDisplayOpt option, Boolean value);

    /// <summary>Gets the value of the specified display property: Show, ShowUnaligned, Clip or Transparent.</summary>
    /// <param name="option">The display property to be checked.</param>
    /// <returns>True if the property is on.</returns>
    Boolean IsSetDisplayOpt(ImageDisplayOpt option);
}
