/*
 * Lists the kinds of drawable, from plain geometry to lights, backgrounds and viewports; the
 * values are implicit, so reordering members renumbers them.
 */
#region Usings

using JetBrains.Annotations;

#endregion

namespace Galmeria.CadInterop.Objects;

[PublicAPI]
public enum DrawableType
{
    Geometry,
    DistantLight,
    PointLight,
    SpotLight,
    AmbientLight,
    SolidBackground,
    GradientBackground,
    ImageBackground,
    GroundPlaneBackground,
    Viewport,
    WebLight,
    SkyBackground,
}
