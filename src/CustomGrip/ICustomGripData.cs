/*
 * Declares the custom grip contract: a grip exposes its point and whether its graphics are
 * viewport specific, and draws itself through either a world-draw or a viewport-draw context in
 * one of the four GripDrawType states.
 */
#region Usings

using System;

using JetBrains.Annotations;

using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;

using Guard;

using IDisposable = System.IDisposable;

#endregion

namespace Galmeria.CadInterop.CustomGrip;

[PublicAPI]
public enum GripDrawType
{
    WarmGrip = 0,
    HoverGrip = 1,
    HotGrip = 2,
    DragImageGrip = 3,
}

[PublicAPI]
public interface ICustomGripData
{
    bool IsViewportSpecificGraphics { get; }

    CadPoint3D GripPoint { get; }

    /// <summary>
    /// cursorPoint is nullable, so implementations must handle a call that supplies no cursor
    /// position.
    /// </summary>
    void GripWorldDraw(
        [NotNull] IGiWorldDraw giWorldDraw,
        ObjectId entityId,
        GripDrawType drawType,
        [CanBeNull] CadPoint3D? cursorPoint,
        double gripSize
    );

    void GripViewportDraw(
        [NotNull] IGiViewportDraw giViewportDraw,
        ObjectId entityId,
        GripDrawType drawType,
        [CanBeNull] CadPoint3D? cursorPoint,
        double gripSize
    );
}
