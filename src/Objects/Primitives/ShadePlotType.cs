using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// How a layout or viewport is shaded when plotted. The numbers match the host's.
/// </summary>
[PublicAPI]
public enum ShadePlotType
{
    AsDisplayed = 0,
    Wireframe = 1,
    Hidden = 2,
    Rendered = 3,
    VisualStyle = 4,
    RenderPreset = 5,
}
