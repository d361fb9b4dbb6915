/*
 * Public monitor contract: MonitorInputPoint receives the environment and non-null parameters, and
 * it must return a non-null InputPointMonitorResult.
 */
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Reactors.InputPointMonitoring
{
  [PublicAPI]
  public interface IInputPointMonitor
  {
    [NotNull]
    InputPointMonitorResult MonitorInputPoint(
      CadEnvironment cadEnvironment,
      [NotNull] InputPointMonitorParameters inputPointMonitorParameters);
  }
}
