/*
 * Provides a logger whose methods all do nothing, so any message passed to it is discarded.
 */
namespace Galmeria.CadInterop.Objects.CustomObjects;

using Nanosoft.Common.Logging;

/// <summary>
/// Each overload ignores its level, format and arguments, including the params array, and returns
/// at once.
/// </summary>
internal sealed class CadDbEntityLogger : ILogger
{
    public void Log(LogEventLevel level, string message)
    {
    }

    public void Log<T>(LogEventLevel level, string format, T parameter)
    {
    }

    public void Log<T1, T2>(LogEventLevel level, string format, T1 parameter1, T2 parameter2)
    {
    }

    public void Log<T1, T2, T3>(LogEventLevel level, string format, T1 parameter1, T2 parameter2, T3 parameter3)
    {
    }

    public void Log(LogEventLevel level, string format, params object[] parameters)
    {
    }
}
