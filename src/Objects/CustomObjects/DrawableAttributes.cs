/*
 * Flags describing how a drawable behaves, combined with bitwise OR; DrawableNone is zero, meaning
 * no attribute is set, and the Flags attribute lets callers test members with HasFlag.
 */
#region Usings

using System;

using JetBrains.Annotations;

#endregion

namespace Galmeria.CadInterop.Objects.CustomObjects;

[Flags, PublicAPI]
public enum DrawableAttributes
{
    DrawableNone = 0,
    DrawableIsAnEntity = 1,
    DrawableUsesNesting = 2,
    DrawableIsCompoundObject = 4,
    DrawableViewIndependentViewportDraw = 8,
    DrawableIsInvisible = 16,
    DrawableHasAttributes = 32,
    DrawableRegenTypeDependentGeometry = 64,
    DrawableIsDimension = 133,
    DrawableRegenDraw = 256,
    DrawableStandardDisplaySingleLOD = 512,
    DrawableShadedDisplaySingleLOD = 1024,
    DrawableViewDependentViewportDraw = 2048,
    DrawableBlockDependentViewportDraw = 4096,
    DrawableIsExternalReference = 8192,
    DrawableNotPlottable = 16384,
}
