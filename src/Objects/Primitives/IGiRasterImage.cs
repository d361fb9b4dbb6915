using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Host raster image held by an image definition.
/// </summary>
[PublicAPI]
public interface IGiRasterImage
{
}
