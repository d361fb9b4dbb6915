using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.PlotSettings;

/// <summary>
/// The host-side <see cref="IDbPlotSettings"/> as the library sees it: the public contract plus the open state of the object.
/// </summary>
internal interface IDbPlotSettingsInternal : IDbPlotSettings, ICadDbObjectInternal
{
}
