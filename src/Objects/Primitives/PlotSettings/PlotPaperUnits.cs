using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.PlotSettings;

/// <summary>Plotter paper units.</summary>
[PublicAPI]
public enum PlotPaperUnits
{
    /// <summary>Inches.</summary>
    Inches,

    /// <summary>Millimeters.</summary>
    Millimeters,

    /// <summary>Pixels.</summary>
    Pixels
}
