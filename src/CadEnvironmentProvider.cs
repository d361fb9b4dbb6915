/*
 * Builds a new CadEnvironment on each Provide call, and every one of them shares the internal
 * service bundle, logger and context flag given at construction.
 */
using JetBrains.Annotations;
using Nanosoft.Common.Logging;

namespace Galmeria.CadInterop
{
    [PublicAPI]
    internal sealed class CadEnvironmentProvider
    {
        [NotNull]
        private readonly CadEnvironmentInternal _environment;

        [NotNull]
        private readonly ILogger _logger;

        /// <summary>
        /// Defaults to true in the constructor and is passed unchanged to every CadEnvironment
        /// built here.
        /// </summary>
        private readonly bool _isCadContext;

        internal CadEnvironmentProvider([NotNull] CadEnvironmentInternal environment, [NotNull] ILogger logger, bool isCadContext = true)
        {
            _environment = environment;
            _logger = logger;
            _isCadContext = isCadContext;
        }

        public CadEnvironment Provide()
        {
            return new CadEnvironment(_environment, _logger, _isCadContext);
        }
    }
}
