/*
 * Gives each view property its own bit in an unsigned 32-bit mask, using bits 0 through 29, so a
 * set of properties fits in one value. Bit 30 is left unassigned.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

[PublicAPI]
public enum GsViewPropsDef : uint
{
    VpID = 1 << 0,
    VpRegenType = 1 << 1,
    VpRenderMode = 1 << 2,
    VpWorldToEye = 1 << 3,
    VpPerspective = 1 << 4,
    VpResolution = 1 << 5,
    VpMaxDevForCircle = 1 << 6,
    VpMaxDevForCurve = 1 << 7,
    VpMaxDevForBoundary = 1 << 8,
    VpMaxDevForIsoline = 1 << 9,
    VpMaxDevForFacet = 1 << 10,
    VpCamLocation = 1 << 11,
    VpCamTarget = 1 << 12,
    VpCamUpVector = 1 << 13,
    VpCamViewDir = 1 << 14,
    VpViewport = 1 << 15,
    VpFrontBack = 1 << 16,
    VpFrozenLayers = 1 << 17,
    VpLtypeScaleMult = 1 << 18,
    EntityRegenDraw = 1 << 19,
    VpDisableLayoutCache = 1 << 20,
    VpModelTf = 1 << 21,
    VpExcludeFromExtMinMax = 1 << 22,
    Sectionable = 1 << 23,
    VpRenderModule = 1 << 24,
    VpAnnoScale = 1 << 25,
    VpFilterFunction = 1 << 26,
    VpVisualStyle = 1 << 27,
    VpHighlightingGeom = 1 << 28,
    VpDisableDisplayClipping = 1 << 29,
    VpLastPropBit = VpDisableDisplayClipping,
    /// <summary>
    /// (1U &lt;&lt; 30) - 1 = 0x3FFFFFFF sets bits 0 through 29. That covers every member up to
    /// VpLastPropBit, but not VpForceEraseMf.
    /// </summary>
    VpAllProps = (1U << 30) - 1,
    /// <summary>
    /// The 1U suffix is required here. The signed constant 1 &lt;&lt; 31 is negative and cannot
    /// convert to the uint base type.
    /// </summary>
    VpForceEraseMf = 1U << 31
}
