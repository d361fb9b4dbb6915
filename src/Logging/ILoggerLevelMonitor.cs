#region Usings

using JetBrains.Annotations;

using Nanosoft.Common.Logging;

#endregion

namespace Galmeria.CadInterop.Logging;

/// <summary>
///     Defines logger level monitor.
/// </summary>
[PublicAPI]
public interface ILoggerLevelMonitor
{
    #region Instance members

    /// <summary>
    ///     Returns whether the specified log level is enabled, therefore the logger must log it.
    /// </summary>
    bool IsLevelEnabled(LogEventLevel level);
    #endregion
}
