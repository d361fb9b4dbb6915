/*
 * Immutable settings for the gate: a logger, a logger level monitor, a dispatcher and a
 * memory-leak tracking switch. Each reference is checked for null at construction.
 */
using JetBrains.Annotations;
using Guard;
using Nanosoft.Common.Logging;
using Galmeria.CadInterop.Logging;

namespace Galmeria.CadInterop
{
    [PublicAPI]
    public sealed class GateConfigurationParameters
    {
        public GateConfigurationParameters(
            [NotNull] ILogger logger,
            [NotNull] ILoggerLevelMonitor loggerLevelMonitor,
            [NotNull] IGalmeriaDispatcher dispatcher,
            bool memoryLeaksTrackingEnabled)
        {
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            // The checks run in a different order from the parameters, so when several arguments
            // are null the dispatcher is reported before loggerLevelMonitor.
            Guard.ThrowIf.Argument.IsNull(dispatcher, nameof(dispatcher));
            Guard.ThrowIf.Argument.IsNull(loggerLevelMonitor, nameof(loggerLevelMonitor));

            Logger = logger;
            LoggerLevelMonitor = loggerLevelMonitor;
            Dispatcher = dispatcher;
            MemoryLeaksTrackingEnabled = memoryLeaksTrackingEnabled;
        }

        [NotNull]
        public ILogger Logger { get; }

        [NotNull]
        public ILoggerLevelMonitor LoggerLevelMonitor { get; }

        [NotNull]
        public IGalmeriaDispatcher Dispatcher { get; }

        /// <summary>
        /// A plain flag with no check, so false is accepted like true.
        /// </summary>
        public bool MemoryLeaksTrackingEnabled { get; }
    }
}
