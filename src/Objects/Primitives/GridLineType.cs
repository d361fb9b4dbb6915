/*
 * Flags for the horizontal and vertical grid lines of a table. The composite masks group them by
 * direction and by inner or outer position.
 */
using System;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

[PublicAPI]
[Flags]
public enum GridLineType
{
    InvalidGridLine = 0,
    HorzTop = 0x1,
    HorzInside = 0x2,
    HorzBottom = 0x4,
    VertLeft = 0x8,
    VertInside = 0x10,
    VertRight = 0x20,
    HorzGridLineTypes = HorzTop | HorzInside | HorzBottom,
    VertGridLineTypes = VertLeft | VertInside | VertRight,
    OuterGridLineTypes = HorzTop | HorzBottom | VertLeft | VertRight,
    InnerGridLineTypes = HorzInside | VertInside,
    /// <summary>
    /// Outer (0x2D) combined with inner (0x12) gives 0x3F, every single bit set.
    /// </summary>
    AllGridLineTypes = OuterGridLineTypes | InnerGridLineTypes
}
