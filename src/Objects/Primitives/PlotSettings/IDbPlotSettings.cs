using System;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.PlotSettings;

/// <summary>Interface of plot settings object.</summary>
[PublicAPI]
public interface IDbPlotSettings : ICadDbObject
{
    /// <summary>Name of plot settings.</summary>
    [NotNull]
    String PlotSettingsName { get; set; }

    /// <summary>Name of the plotter configuration (PC3) file.</summary>
    [NotNull]
    String PlotCfgName { get; }

    /// <summary>Canonical name of the media.</summary>
    [NotNull]
    String CanonicalMediaName { get; }

    /// <summary>Paper size units.</summary>
    PlotPaperUnits PlotPaperUnits { get; }

    /// <summary>Plot viewport borders flag.</summary>
    Boolean PlotViewportBorders { get; set; }

    /// <summary>Whether to plot with plot styles or not.</summary>
    Boolean PlotPlotStyles { get; set; }

    /// <summary>Whether or not to show plot styles.</summary>
    Boolean ShowPlotStyles { get; set; }

    /// <summary>Plot rotation.</summary>
    PlotRotation PlotRotation { get; }

    /// <summary>Whether or not to plot centered.</summary>
    Boolean PlotCentered { get; }

    /// <summary>Whether to plot in hidden line mode.</summary>
    Boolean PlotHidden { get; set; }

    /// <summary>Shade plot enumerator.</summary>
    ShadePlotType ShadePlot { get; set; }

    /// <summary>Predefined shade plot resolution enumerator.</summary>
    ShadePlotResLevel ShadePlotResLevel { get; set; }

    /// <summary>Custom DPI for plotting.</summary>
    Int16 ShadePlotCustomDpi { get; set; }

    /// <summary>Plot type enumerator.</summary>
    PlotType PlotType { get; }

    /// <summary>Name of the named view to plot (blank if none).</summary>
    [NotNull]
    String PlotViewName { get; }

    /// <summary>Whether a standard scale is used or not.</summary>
    Boolean UseStandardScale { get; }

    /// <summary>Identifies whether plot style sheet applies to this plot or not.</summary>
    [NotNull]
    String CurrentStyleSheet { get; }

    /// <summary>Standard scale enumerator.</summary>
    StdScaleType StdScaleType { get; }

    /// <summary>Standard scale fraction or interactive type value.</summary>
    Double StdScale { get; }

    /// <summary>Whether or not to scale line weights when using custom plot scaling.</summary>
    Boolean ScaleLineWeights { get; set; }

    /// <summary>Whether or not to print line weights when plotting.</summary>
    Boolean PrintLineWeights { get; set; }

    /// <summary>When true, display viewports are plotted before file-based viewport images.</summary>
    Boolean DrawViewPortsFirst { get; set; }

    /// <summary>Whether or not this is a model plot settings object.</summary>
    Boolean ModelType { get; }

    /// <summary>Object id of the shaded plot viewport.</summary>
    ObjectId ShadePlotId { get; }

    /// <summary>Whether or not to plot in wireframe mode.</summary>
    Boolean PlotWireframe { get; }

    /// <summary>Whether or not to plot in raster mode.</summary>
    Boolean PlotAsRaster { get; }

    /// <summary>Adds a plot settings object to a database dictionary if it is not already added.</summary>
    /// <param name="towhichDb">The database to which the object will be added.</param>
    void AddToPlotSettingsDict(CadDatabaseCookie towhichDb);

    /// <summary>Makes sense only for a paper space layout in reference to a specific plot settings object, reports
    /// the printable area in raw units. Reports the printable area including the margins. Invalid for model layouts.
    /// If the plot settings object was created independent of a device names, returns the maximum printable area supported
    /// by any installed device.</summary>
    void GetPlotPaperMargins(out Double printableXmin, out Double printableYmin, out Double printableXmax, out Double printableYmax);

    /// <summary>Makes sense only for a paper space layout in reference to a specific plot settings object, reports the
    /// printable area in raw units. Invalid for model layouts. If the plot settings object was created independent of a
    /// device names, returns the maximum printable area supported by any installed device.</summary>
    void GetPlotPaperSize(out Double paperWidth, out Double paperHeight);

    /// <summary>Get coordinates for the plot origin.</summary>
    void GetPlotOrigin(out Double x, out Double y);

    /// <summary>Gets the coordinates for the bottom left (min xmin, ymin) and top right (max xmax, ymax) corners
    /// of the bounding plotting area.</summary>
    void GetPlotWindowArea(out Double xmin, out Double ymin, out Double xmax, out Double ymax);

    /// <summary>When m_stdScaleType is StdScaleType.StdScaleCustom, m_stdScale is then computed based on this numerator
    /// and denominator. Otherwise, the custom scale is ignored when loading a plot settings object into a layout,
    /// and the standard type and scale are used.</summary>
    void GetCustomPrintScale(out Double numerator, out Double denominator);

    /// <summary>Sets shade plot settings, including shade plot type and shade plot or viewport.</summary>
    void SetShadePlot(ShadePlotType type, ObjectId shadePlotId);
}
