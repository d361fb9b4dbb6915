// Stand-in for the maker's common library (Logging): only the members the library calls.
namespace Nanosoft.Common.Logging;

public enum LogEventLevel
{
	Verbose,
	Debug,
	Information,
	Warning,
	Error,
	Fatal,
}

public interface ILogger
{
	void Log(LogEventLevel level, string message);
	void Log<T>(LogEventLevel level, string format, T parameter);
	void Log<T1, T2>(LogEventLevel level, string format, T1 parameter1, T2 parameter2);
	void Log<T1, T2, T3>(LogEventLevel level, string format, T1 parameter1, T2 parameter2, T3 parameter3);
	void Log(LogEventLevel level, string format, params object[] parameters);
}

public static class LoggerExtensions
{
	public static void Verbose(this ILogger logger, string format, params object[] parameters)
		=> logger.Log(LogEventLevel.Verbose, format, parameters);

	public static void Error(this ILogger logger, string format, params object[] parameters)
		=> logger.Log(LogEventLevel.Error, format, parameters);
}
