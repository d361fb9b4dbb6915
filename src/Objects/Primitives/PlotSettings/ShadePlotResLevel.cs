using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.PlotSettings;

/// <summary>Predefined plot image resolution levels.</summary>
[PublicAPI]
public enum ShadePlotResLevel
{
    /// <summary>As displayed or wireframe.</summary>
    Draft,

    /// <summary>150 dpi.</summary>
    Preview,

    /// <summary>300 dpi.</summary>
    Normal,

    /// <summary>600 dpi.</summary>
    Presentation,

    /// <summary>Full device resolution.</summary>
    Maximum,

    /// <summary>User specified, valid for m_shadePlotCustomDpi.</summary>
    Custom
}
