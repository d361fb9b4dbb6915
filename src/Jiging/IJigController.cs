/*
 * Declares the internal side of jigging. Drag takes the prompt settings and a native-callable
 * SamplerDelegate, the acquire methods read the current input and report it as a DragStatus, and
 * Append adds the jigged entity.
 */
#region Usings

using JetBrains.Annotations;

using Galmeria.CadInterop.Objects.Primitives;

using Guard;
using MonitorData = Galmeria.CadInterop.Services.MonitorData;
using System.Runtime.InteropServices;
using Galmeria.CadInterop.Jiging.Internal;

#endregion

namespace Galmeria.CadInterop.Jiging;

internal interface IJigController
{
    DragResult Drag(
        [NotNull] DragPrompt prompt, JigCursorType cursorType, UserInputControls inputControls, [NotNull] SamplerDelegate sampler
    );

    DragStatus AcquireAngle(out double angle, CadPoint3D basePoint);

    DragStatus AcquireDistance(out double distance, CadPoint3D basePoint);

    DragStatus AcquirePoint(out CadPoint3D point3D, out MonitorData monitorData, [NotNull] CadDocumentCookie document);

    DragStatus AcquirePoint(
        out CadPoint3D point3D, out MonitorData monitorData, CadPoint3D basePoint, [NotNull] CadDocumentCookie document
    );

    ObjectId Append();
}

/// <summary>
/// Marked Cdecl so it can be marshalled to a native function pointer; it takes no arguments and
/// returns a DragStatus.
/// </summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
internal delegate DragStatus SamplerDelegate();
