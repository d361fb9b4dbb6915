/*
 * Selects how much graphics a metafile keeps: none, a bounding box, or full graphics.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

[PublicAPI]
public enum GraphicsMetafileType
{
    NoMetafile,
    BoundingBox,
    FullGraphics
}
