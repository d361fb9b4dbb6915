/*
 * Runs CAD environment actions on the dispatcher thread, either queued through Send or blocking
 * through Execute, and reports each outcome through the done, failed and cancelled events. Each
 * run builds a new CadEnvironment from the internal provider and calls the action. Four
 * drawing-state exceptions become a plain failure, while any other exception also goes to the
 * application's unhandled-exception handler. One shared cancellation source, cancelled by
 * CancelAllActions and disposed with the executor, makes any action that starts later report as
 * cancelled instead of running.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Galmeria.CadInterop.Exceptions;
using JetBrains.Annotations;
using Nanosoft.Common.Logging;
using Nanosoft.Scaffolding;

namespace Galmeria.CadInterop.Context;

/// <inheritdoc cref="IDispatcherCadContextExecutor" />
[UsedImplicitly]
internal sealed class DispatcherCadContextExecutor: Disposable, IDispatcherCadContextExecutorInternal
{
    [NotNull]
    private readonly IGalmeriaDispatcher _dispatcher;
    [NotNull]
    private readonly CadEnvironmentInternalProvider _environmentInternalProvider;
    [NotNull]
    private readonly ILogger _logger;
    /// <summary>
    /// This source is shared by every Send and Execute call, and a cancelled source cannot be
    /// reset, so after CancelAllActions every action that reaches InvokeAction is skipped.
    /// </summary>
    [NotNull]
    private readonly CancellationTokenSource _allActionsCancellationTokenSource = new CancellationTokenSource();

    public event ActionDoneEventHandler ActionDone;
    public event ActionFailedEventHandler ActionFailed;
    public event ActionCancelledEventHandler ActionCancelled;

    public DispatcherCadContextExecutor([NotNull] IGalmeriaDispatcher dispatcher, [NotNull] CadEnvironmentInternalProvider environmentInternalProvider, [NotNull] ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(environmentInternalProvider);
        Guard.ThrowIf.Argument.IsNull(logger);
        _dispatcher = dispatcher;
        _environmentInternalProvider = environmentInternalProvider;
        _logger = logger;
    }

    public void Send(CadEnvironmentAction action)
    {
        Guard.ThrowIf.Argument.IsNull(action);
        ThrowIfDisposed();
        _dispatcher.Send(() => { InvokeAction(action); }, GalmeriaDispatcherPriority.Normal, _allActionsCancellationTokenSource.Token);
    }

    public void Execute(CadEnvironmentAction action, CancellationToken actionCancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(action);
        ThrowIfDisposed();
        // On the dispatcher thread the action runs inline at once; actionCancellationToken is
        // never checked on this path, only the shared source inside InvokeAction.
        if (Thread.CurrentThread.ManagedThreadId == _dispatcher.ThreadId)
        {
            InvokeAction(action);
            return;
        }

        // The linked source cancels when either the shared source or the caller's token does, and
        // the using statement disposes it after the blocking Execute returns or throws.
        using var actionCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(_allActionsCancellationTokenSource.Token, actionCancellationToken);
        try
        {
            _dispatcher.Execute(() => { InvokeAction(action); }, GalmeriaDispatcherPriority.Normal, actionCancellationTokenSource.Token);
        }
        catch (TaskCanceledException)
        {
            // A cancelled wait is turned into the cancelled event instead of reaching the caller
            // as an exception.
            NotifyActionCancelled(action);
        }
    }

    /// <summary>
    ///     Отмена запросов на синронно/асинхронное выполнение.
    /// </summary>
    [UsedImplicitly]
    public void CancelAllActions()
    {
        ThrowIfDisposed();
        _allActionsCancellationTokenSource.Cancel();
    }

    protected override void FreeManagedResources()
    {
        _allActionsCancellationTokenSource.Dispose();
    }
    
    private void InvokeAction(CadEnvironmentAction action)
    {
        // The check runs when the action starts, not when it is queued, so an action queued before
        // CancelAllActions is still skipped if it starts afterwards.
        if (_allActionsCancellationTokenSource.IsCancellationRequested)
        {
            NotifyActionCancelled(action);
            return;
        }

        try
        {
            InvokeActionAndNotify(action);
        }
        catch (Exception e)
        {
            // Any other exception is reported as a failure, and is rethrown only when the
            // application handler leaves it unhandled.
            ActionFailed?.Invoke(new ActionFailedEventArgs(action));
            if (!CadApplication.OnUnhandledException(this, e))
            {
                throw;
            }
        }
    }

    private void NotifyActionCancelled(CadEnvironmentAction action) => ActionCancelled?.Invoke(new ActionCancelledEventArgs(action));

    private void InvokeActionAndNotify(CadEnvironmentAction action)
    {
        // The done event fires only when the action returns normally; the four exceptions caught
        // in TryInvokeAction raise the failure event without reaching the unhandled-exception
        // handler.
        if (TryInvokeAction(action))
        {
            ActionDone?.Invoke(new ActionDoneEventArgs(action));
        }
        else
        {
            ActionFailed?.Invoke(new ActionFailedEventArgs(action));
        }
    }

    private bool TryInvokeAction(CadEnvironmentAction action)
    {
        ThrowIfDisposed();
        // Each call gets its own environment, which is disposed on every exit path; the third
        // argument is false here, while the snap and glyph wrappers pass true.
        using var env = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, false);
        try
        {
            action.Invoke(env);
            return true;
        }
        catch (WasOpenForReadException)
        {
            return false;
        }
        catch (WasOpenForWriteException)
        {
            return false;
        }
        catch (InvalidDrawingException)
        {
            return false;
        }
        catch (DocumentSwitchDisabledException)
        {
            return false;
        }
    }
}
