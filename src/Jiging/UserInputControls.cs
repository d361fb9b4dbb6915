/*
 * Flags that adjust how a jig prompt accepts input. Each member is a distinct single bit, so
 * members combine with bitwise OR; for example, NullResponseAccepted | Accept3DCoordinates gives
 * 0x0082.
 */
#region Usings

using System;
using JetBrains.Annotations;

#endregion

namespace Galmeria.CadInterop.Jiging;

[PublicAPI]
[Flags]
public enum UserInputControls
{
    GovernedByOrthoMode = 0x0001,
    NullResponseAccepted = 0x0002,
    DontEchoCancelForCtrlC = 0x0004,
    DontUpdateLastPoint = 0x0008,
    NoDwgLimitsChecking = 0x0010,
    NoZeroResponseAccepted = 0x0020,
    NoNegativeResponseAccepted = 0x0040,
    Accept3DCoordinates = 0x0080,
    AcceptMouseUpAsPoint = 0x0100,
    AnyBlankTerminatesInput = 0x0200,
    InitialBlankTerminatesInput = 0x0400,
    AcceptOtherInputString = 0x0800,
    GovernedByUcsDetect = 0x1000,
    NoZDirectionOrtho = 0x2000,
    ImpliedFaceForUcsChange = 0x4000,
    UseBasePointElevation = 0x8000,
    DisableDirectDistanceInput = 0x10000,
}
