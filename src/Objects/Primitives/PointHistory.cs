using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// How an input point was obtained (bit flags). The bits match the host's.
/// </summary>
[PublicAPI]
[Flags]
public enum PointHistory
{
    None = 0,
    Tablet = 0x1,
    NotDigitizer = 0x2,
    LastPoint = 0x4,
    /// <summary>
    /// The point is a grip point being dragged.
    /// </summary>
    Gripped = 0x8,
    CartSnapped = 0x10,
    Orthoed = 0x20,
    Cycling = 0x40,
    /// <summary>
    /// The point was moved onto an object snap point.
    /// </summary>
    Osnapped = 0x80,
    PolarAngle = 0x100,
    Aligned = 0x400,
    AppFiltered = 0x800,
    ForcedPick = 0x1000,
}
