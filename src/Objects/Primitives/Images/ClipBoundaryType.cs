using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.Images;

/// <summary>Defines the clip boundaries.</summary>
[PublicAPI]
public enum ClipBoundaryType
{
    /// <summary>Not a valid boundary type. The display boundary is equal to the image boundary.</summary>
    Invalid,

    /// <summary>Rectangular.</summary>
    Rect,

    /// <summary>Polygon.</summary>
    Poly
}
