/*
 * On each idle notification, first runs the actions pending on the environment's idle executor.
 * Then, if an idle reactor is set and reports that it needs to react, hands it a fresh
 * environment. Only one reactor is held at a time, so InitializeReactor and ResetReactor must
 * alternate.
 */
using JetBrains.Annotations;
using Guard;
using Nanosoft.Common.Logging;
using Nanosoft.Scaffolding;

namespace Galmeria.CadInterop.Reactors.ApplicationReactors;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal sealed class OnIdleReactorInternal : Disposable, Services.IOnIdleReactorRegistrator
{
    [NotNull]
    private readonly CadEnvironmentInternalProvider _environmentInternalProvider;

    [NotNull]
    private readonly ILogger _logger;

    [CanBeNull]
    private IOnIdleReactor? _onIdleReactor;

    internal OnIdleReactorInternal([NotNull] CadEnvironmentInternalProvider environmentInternalProvider, [NotNull] ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(logger);
        Guard.ThrowIf.Argument.IsNull(environmentInternalProvider);

        _environmentInternalProvider = environmentInternalProvider;
        _logger = logger;
    }

    public void InitializeReactor([NotNull] IOnIdleReactor onIdleReactor)
    {
        ThrowIfDisposed();
        Guard.ThrowIf.Argument.IsNull(onIdleReactor);
        // Setting a second reactor without a ResetReactor in between fails this precondition.
        Guard.ThrowIf.Precondition.Failed(_onIdleReactor == null, "Attempt to registrate multiple OnIdleReactors");
        _onIdleReactor = onIdleReactor;
    }

    public void ResetReactor()
    {
        ThrowIfDisposed();
        Guard.ThrowIf.Precondition.Failed(_onIdleReactor != null, "No OnIdleReactor to unregistrate");
        _onIdleReactor = null;
    }

    internal void OnIdle()
    {
        ThrowIfDisposed();
        // Pending actions run before the reactor check, even when no reactor is set.
        _environmentInternalProvider.CadEnvironment.OnIdleCadContextExecutor.InvokePendingActions();

        if (_onIdleReactor == null)
        {
            return;
        }

        if (_onIdleReactor.NeedToReact())
        {
            // The environment is built only when the reactor asks to react and is disposed right
            // after OnIdle returns.
            using var environment = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);

            _onIdleReactor.OnIdle(environment);
        }
    }
}
