/*
 * Keeps an internal environment, a logger and a CAD-context flag fixed at construction, and passes
 * those same three values to a new CadEnvironment on each CreateCadEnvironment call.
 */
using Nanosoft.Common.Logging;
using JetBrains.Annotations;

namespace Galmeria.CadInterop;

/// <inheritdoc />
[PublicAPI]
public sealed class CadEnvironmentCreator : ICadEnvironmentCreator
{
    [NotNull] private readonly CadEnvironmentInternal _environment;
    [NotNull] private readonly ILogger _logger;
    private readonly bool _isCadContext;

    /// <summary>
    /// Internal, so code outside the assembly reaches this only through ICadEnvironmentCreator;
    /// isCadContext is true when omitted.
    /// </summary>
    internal CadEnvironmentCreator(
        [NotNull] CadEnvironmentInternal environment,
        [NotNull] ILogger logger,
        bool isCadContext = true)
    {
        _environment = environment;
        _logger = logger;
        _isCadContext = isCadContext;
    }

    /// <inheritdoc />
    public CadEnvironment CreateCadEnvironment()
    {
        return new CadEnvironment(_environment, _logger, _isCadContext);
    }
}
