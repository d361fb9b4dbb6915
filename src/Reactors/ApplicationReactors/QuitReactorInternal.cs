/*
 * Keeps a list of quit reactors and, on BeginQuit, hands each one the same controller, created
 * from the factory for that single notification. Registration and removal swap in a new immutable
 * array, so a notification in progress keeps looping over the list it started with. Each reactor
 * call is wrapped so that the application's unhandled-exception handler decides whether a failure
 * propagates; disposal clears the list.
 */
using System.Collections.Immutable;
using JetBrains.Annotations;
using Guard;
using Nanosoft.Common.Logging;
using Nanosoft.Scaffolding;

namespace Galmeria.CadInterop.Reactors.ApplicationReactors;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal sealed class QuitReactorInternal : Disposable, IQuitReactorRegistrator, IApplicationReactorRegistrator<IQuitReactor>
{
    [NotNull]
    private readonly CadEnvironmentInternalProvider _environmentInternalProvider;

    [NotNull]
    private readonly IQuitReactorControllerFactory _quitReactorControllerFactory;

    [NotNull]
    private readonly ILogger _logger;

    [ItemNotNull]
    private ImmutableArray<IQuitReactor> _quitReactors = ImmutableArray<IQuitReactor>.Empty;

    public QuitReactorInternal([NotNull] CadEnvironmentInternalProvider environmentInternalProvider,
        [NotNull] IQuitReactorControllerFactory quitReactorControllerFactory, [NotNull] ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(environmentInternalProvider);
        Guard.ThrowIf.Argument.IsNull(quitReactorControllerFactory);
        Guard.ThrowIf.Argument.IsNull(logger);

        _environmentInternalProvider = environmentInternalProvider;
        _quitReactorControllerFactory = quitReactorControllerFactory;
        _logger = logger;
    }

    public void Registrate(IQuitReactor quitReactor)
    {
        Guard.ThrowIf.Argument.IsNull(quitReactor);

        ThrowIfDisposed();

        // The same reactor may be added twice and will then be called twice per quit.
        _quitReactors = _quitReactors.Add(quitReactor);
    }

    public void Unregistrate(IQuitReactor quitReactor)
    {
        Guard.ThrowIf.Argument.IsNull(quitReactor);

        ThrowIfDisposed();

        if (!_quitReactors.Contains(quitReactor))
        {
            throw new ArgumentException("Inner collection has no current reactor");
        }

        // Remove drops only the first matching entry, so a reactor added twice stays registered
        // once.
        _quitReactors = _quitReactors.Remove(quitReactor);
    }

    protected override void FreeManagedResources()
    {
        _quitReactors = _quitReactors.Clear();
    }

    internal void BeginQuit()
    {
        ThrowIfDisposed();

        if (_quitReactors.IsEmpty)
        {
            return;
        }

        try
        {
            // The controller is created only when at least one reactor is registered, and is
            // disposed after the reactors have run, even when an exception escapes.
            using var quitReactorController = _quitReactorControllerFactory.Create();
            // The environment built by InvokeReactors is passed in but ignored by the lambda;
            // reactors receive only the controller.
            InvokeReactors(static (_, r, data) => r?.BeginQuit(data), quitReactorController);
        }
#pragma warning disable CA1031
        catch (Exception e)
#pragma warning restore CA1031
        {
            if (!CadApplication.OnUnhandledException(this, e))
            {
                throw;
            }
        }
    }

    #region Private methods

    private void InvokeReactors<TData>([NotNull] CadEnvironmentAction<IQuitReactor, TData> action, TData data)
    {
        using var environment = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);

        foreach (var reactor in _quitReactors)
        {
            try
            {
                action.Invoke(environment, reactor, data);
            }
#pragma warning disable CA1031
            catch (Exception e)
#pragma warning restore CA1031
            {
                if (!CadApplication.OnUnhandledException(this, e))
                {
                    throw;
                }
            }
        }
    }

    #endregion
}
