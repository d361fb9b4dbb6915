using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.PlotSettings;

/// <summary>Plot type enumerator.</summary>
[PublicAPI]
public enum PlotType
{
    /// <summary>Plot the "paper" display.</summary>
    Display,

    /// <summary>Plot the dimension of the entire drawing, which may or may not display all objects.</summary>
    Extents,

    /// <summary>Plot according to the limits of the drawing. Unavailable in paper space.</summary>
    Limits,

    /// <summary>Plot a named view.</summary>
    View,

    /// <summary>Plot the specified area.</summary>
    Window,

    /// <summary>Plot the current layout.</summary>
    Layout
}
