/*
 * Enumerates visual style choices, from shading modes to effect and inherit options. Values are
 * implicit, so inserting a member renumbers every later one, including ByViewport, ByLayer,
 * ByBlock and EmptyStyle.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

[PublicAPI]
public enum DatabaseVisualStyle
{
    Flat,
    FlatWithEdges,
    Gouraud,
    GouraudWithEdges,
    /// <summary>
    /// The leading underscore is needed because a C# identifier cannot begin with a digit.
    /// </summary>
    _2DWireframe,
    _3DWireframe,
    Hidden,
    Basic,
    Realistic,
    Conceptual,
    Custom,
    Dim,
    Brighten,
    Thicken,
    LinePattern,
    FacePattern,
    ColorChange,
    FaceOnly,
    EdgeOnly,
    DisplayOnly,
    JitterOff,
    OverhangOff,
    EdgeColorOff,
    ShadesOfGray,
    Sketchy,
    XRay,
    ShadedWithEdges,
    Shaded,
    ByViewport,
    ByLayer,
    ByBlock,
    EmptyStyle
}
