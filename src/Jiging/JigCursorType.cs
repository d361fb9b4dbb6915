/*
 * Lists the cursor shapes a jig prompt can request, with explicit values from 0 to 13 that are
 * passed through the jig acquire methods.
 */
#region Usings

using JetBrains.Annotations;

#endregion

namespace Galmeria.CadInterop.Jiging;

[PublicAPI]
public enum JigCursorType
{
    NoSpecialCursor = 0,
    Crosshair = 1,
    RectCursor = 2,
    RubberBand = 3,
    NotRotated = 4,
    TargetBox = 5,
    RotatedCrosshair = 6,
    CrosshairNoRotate = 7,
    Invisible = 8,
    EntitySelect = 9,
    Parallelogram = 10,
    EntitySelectNoPersp = 11,
    PkfirstOrGrips = 12,
    CrosshairDashed = 13,
}
