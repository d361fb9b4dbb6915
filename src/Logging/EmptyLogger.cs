/*
 * A logger that discards every message and parameter. Its private constructor makes Instance the
 * only EmptyLogger, usable wherever an ILogger is required but no output is wanted.
 */
using Nanosoft.Common.CodeConventions.Attributes;
using Nanosoft.Common.Logging;

namespace Galmeria.CadInterop.Logging
{
    internal sealed class EmptyLogger : ILogger
    {
        private EmptyLogger()
        {
        }
        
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

        [NotNull]
        public static readonly EmptyLogger Instance = new EmptyLogger();
    }
}
