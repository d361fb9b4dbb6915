using Galmeria.CadInterop.Reactors.InputContextReactors;
using Galmeria.CadInterop.Reactors.InputPointFiltering;
using Galmeria.CadInterop.Reactors.InputPointMonitoring;
using Galmeria.CadInterop.Services;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// The host's point input of one document: what lies under the cursor, and the monitors, context
/// reactors and the one filter that take part in point input.
/// </summary>
internal interface IInputPointManager
{
    EntitiesUnderCursorMonitorData GetCurrentMonitorData();

    void AddInputPointMonitor([NotNull] IInputPointMonitor inputPointMonitor);

    void RemoveInputPointMonitor([NotNull] IInputPointMonitor inputPointMonitor);

    void AddInputContextReactor([NotNull] IInputContextReactor inputContextReactor);

    void RemoveInputContextReactor([NotNull] IInputContextReactor inputContextReactor);

    void SetInputPointFilter([NotNull] IInputPointFilter inputPointFilter);

    void RemoveInputPointFilter();
}
