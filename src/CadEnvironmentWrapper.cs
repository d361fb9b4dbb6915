/*
 * Keeps an internal environment, a logger and a context flag, and builds CadEnvironment objects
 * from them on request.
 */
namespace Galmeria.CadInterop;

using Nanosoft.Common.Logging;
using JetBrains.Annotations;

[PublicAPI]
public sealed class CadEnvironmentWrapper
{
    [NotNull]
    private readonly CadEnvironmentInternal _environment;
    [NotNull]
    private readonly ILogger _logger;
    private readonly bool _isCadContext;

    /// <summary>
    /// The context flag is true unless the caller passes false.
    /// </summary>
    internal CadEnvironmentWrapper([NotNull] CadEnvironmentInternal environment, [NotNull] ILogger logger,
        bool isCadContext = true)
    {
        _environment = environment;
        _logger = logger;
        _isCadContext = isCadContext;
    }

    /// <summary>
    /// Each call returns a new instance that shares the same three stored values.
    /// </summary>
    public CadEnvironment CreateCadEnvironment() =>
        new(_environment, _logger, _isCadContext);
}
