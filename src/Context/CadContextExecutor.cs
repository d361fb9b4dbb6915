/*
 * Runs CAD actions on the CAD thread: other threads queue them, and the host drains the queue by
 * calling InvokePendingActions. Send enqueues and returns at once. Execute runs the action inline
 * when already on the CAD thread; otherwise it enqueues the action with a ManualResetEvent and
 * blocks until the action finishes or is cancelled. Each entry's state moves atomically from
 * Pending either to InProgress and then Finished, or to Cancelled, so running and cancelling
 * cannot both win. One shared CancellationTokenSource, cancelled by CancelAllActions or by
 * disposal, cancels queued entries and stops the draining loop.
 */
#region Usings

using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;

using JetBrains.Annotations;

using Galmeria.CadInterop.Exceptions;
using Galmeria.CadInterop.Logging;
using Nanosoft.Common.Logging;

using Guard;
using Nanosoft.Scaffolding;

#endregion

namespace Galmeria.CadInterop.Context;

/// <summary>
///     Represents a generic delegate to notify the subscribers that an action has been completed.
/// </summary>
[PublicAPI]
public delegate void ActionDoneEventHandler([NotNull] ActionDoneEventArgs eventArgs);

/// <summary>
///     Represents a generic delegate to notify the subscribers that an action has failed to execute to completion.
/// </summary>
[PublicAPI]
public delegate void ActionFailedEventHandler([NotNull] ActionFailedEventArgs eventArgs);

/// <summary>
/// Schedules the actions to execute.
/// </summary>
[PublicAPI]
public interface ICadContextExecutor
{
    /// <summary>
    ///     Schedule the action to execute in the correct context.
    /// </summary>
    void Send([NotNull] CadEnvironmentAction action);

    /// <summary>
    ///     Schedule the action to execute in the correct context.
    /// </summary>
    void Execute([NotNull] CadEnvironmentAction action, CancellationToken actionCancellationToken);

    /// <summary>
    ///     Raised whenever a scheduled action has been properly over executed.
    /// </summary>
    [CanBeNull]
    event ActionDoneEventHandler ActionDone;

    /// <summary>
    ///     Raised whenever a scheduled action failed to over execute due to unhandled exception.
    /// </summary>
    [CanBeNull]
    event ActionFailedEventHandler ActionFailed;

    /// <summary>
    ///     Raised whenever a scheduled action was cancelled
    /// </summary>
    [CanBeNull]
    event ActionCancelledEventHandler ActionCancelled;
}

public interface IDispatcherCadContextExecutorInternal : IDispatcherCadContextExecutor, ICadContextExecutor
{
    [UsedImplicitly]
    void CancelAllActions();
}

/// <summary>
/// Nothing but InvokePendingActions dequeues, so the host must call it for queued actions to run.
/// </summary>
internal interface IOnIdleCadContextExecutorInternal : IOnIdleCadContextExecutor, ICadContextExecutor
{
    #region Public Methods

    /// <summary>
    ///     This method is being called when no other Autodesk's internal operation is in progress.
    /// </summary>
    void InvokePendingActions();

    [UsedImplicitly]
    void CancelAllActions();

    #endregion
}

[UsedImplicitly]
internal sealed class CadContextExecutor : Disposable, IOnIdleCadContextExecutorInternal
{
	private readonly int _cadThreadId;
	[NotNull] private readonly CadEnvironmentInternalProvider _environmentProvider;
	[NotNull] private readonly ILogger _logger;

	public event ActionDoneEventHandler? ActionDone;
	public event ActionFailedEventHandler? ActionFailed;
	public event ActionCancelledEventHandler? ActionCancelled;

	/// <summary>
	/// This source is never reset, so after CancelAllActions a later Send registers on an already
	/// cancelled token and its entry becomes Cancelled at once.
	/// </summary>
	[NotNull] private readonly CancellationTokenSource _allActionsCancellationTokenSource = new();
	[NotNull] private readonly ConcurrentQueue<CancellableAction> _pendingActions = new();

	internal CadContextExecutor(
		int cadThreadId,
		[NotNull] CadEnvironmentInternalProvider environmentProvider,
		[NotNull] ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(environmentProvider);
		Guard.ThrowIf.Argument.IsNull(logger);

		_cadThreadId = cadThreadId;
		_environmentProvider = environmentProvider;
		_logger = logger;
	}

	public void Send(CadEnvironmentAction action)
	{
		Guard.ThrowIf.Argument.IsNull(action);
		ThrowIfDisposed();

		var cancellableAction = new CancellableAction(action, _allActionsCancellationTokenSource.Token);
		_pendingActions.Enqueue(cancellableAction);
	}

	public void Execute(CadEnvironmentAction action, CancellationToken actionCancellationToken)
	{
		Guard.ThrowIf.Argument.IsNull(action);
		ThrowIfDisposed();

		// Queueing and waiting here would block the thread expected to drain the queue, so the
		// action runs inline instead.
		if (Thread.CurrentThread.ManagedThreadId == _cadThreadId)
		{
			// Being on the CAD thread is not enough; the precondition throws unless the
			// environment also reports a CAD context.
			var isCadContext = _environmentProvider.CadEnvironment.CadContextMonitor.IsCadContext;
			Guard.ThrowIf.Precondition.Failed(isCadContext);

			InvokeAction(action);
			return;
		}

		// Linking lets either CancelAllActions or the caller's token cancel this entry.
		using var managedOrNativeCancellationTokenSource =
			CancellationTokenSource.CreateLinkedTokenSource(
				_allActionsCancellationTokenSource.Token,
				actionCancellationToken);
		using var waiter = new ManualResetEvent(initialState: false);

		var cancellableAction = new CancellableAction(action, managedOrNativeCancellationTokenSource.Token, waiter);
		_pendingActions.Enqueue(cancellableAction);

		// Returns when the action finishes or is cancelled, without saying which; the action's
		// exceptions are handled on the draining thread. Example: the caller cancels while the
		// entry is Pending, TryCancel switches the state from 0 to 1 and sets the waiter, so this
		// returns, and the entry is later reported through ActionCancelled.
		waiter.WaitOne();
	}

	public void InvokePendingActions()
	{
		ThrowIfDisposed();

		while (true)
		{
			// Checked before each dequeue, so cancellation stops draining between actions, never
			// in the middle of one.
			if (_allActionsCancellationTokenSource.IsCancellationRequested)
				break;

			if (!_pendingActions.TryDequeue(out var action))
				break;

			if (action.TryStartInvoke())
			{
				try
				{
					InvokeAction(action.Action);
				}
				finally
				{
					// Runs even if InvokeAction rethrows, so an Execute caller is released before
					// the exception leaves this loop with later entries still queued.
					var invokeFinished = action.TryFinishInvoke();
					// Only TryStartInvoke sets InProgress, and TryCancel only leaves Pending, so
					// the switch to Finished always succeeds here.
					Guard.ThrowIf.Postcondition.Failed(invokeFinished);
				}
			}
			else
				ActionCancelled?.Invoke(new ActionCancelledEventArgs(action.Action));
		}
	}

	public void CancelAllActions()
	{
		ThrowIfDisposed();

		_allActionsCancellationTokenSource.Cancel();
	}

	protected override void FreeManagedResources()
	{
		// Cancelling first releases every caller still waiting in Execute for a queued action.
		_allActionsCancellationTokenSource.Cancel();
		_allActionsCancellationTokenSource.Dispose();
	}

	/// <summary>
	/// Maps the result of TryInvokeAction to ActionDone or ActionFailed; any other exception,
	/// including one thrown by a handler, is rethrown only when CadApplication.OnUnhandledException
	/// returns false.
	/// </summary>
	private void InvokeAction(CadEnvironmentAction action)
	{
		try
		{
			if (TryInvokeAction(action))
				ActionDone?.Invoke(new ActionDoneEventArgs(action));
			else
				ActionFailed?.Invoke(new ActionFailedEventArgs(action));
		}
		catch (Exception exception)
		{
			if (!CadApplication.OnUnhandledException(this, exception))
				throw;
		}
	}

	/// <summary>
	/// Each action gets a fresh CadEnvironment, which is disposed when the action returns or
	/// throws. The four caught exception types count as an ordinary failure and return false; any
	/// other exception escapes to InvokeAction.
	/// </summary>
	private bool TryInvokeAction(CadEnvironmentAction action)
	{
		using var environment = new CadEnvironment(_environmentProvider.CadEnvironment, _logger);

		try
		{
			action.Invoke(environment);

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

	private sealed class CancellableAction
	{
		[CanBeNull] private readonly ManualResetEvent _waiter;
		private readonly CancellationTokenRegistration _registration;

		private int _state;

		public CancellableAction(
			[NotNull] CadEnvironmentAction action,
			CancellationToken cancellationToken,
			[CanBeNull] ManualResetEvent waiter = null)
		{
			Guard.ThrowIf.Argument.IsNull(action);

			Action = action;
			_waiter = waiter;
			// On an already cancelled token, TryCancel runs synchronously, so the entry may be
			// Cancelled before the constructor returns.
			_registration = cancellationToken.Register(TryCancel);
		}

		[NotNull] public CadEnvironmentAction Action { get; }

		public bool TryStartInvoke()
		{
			// Disposing the registration waits for a running TryCancel and stops later ones; the
			// compare-and-swap still decides which came first.
			_registration.Dispose();
			return TrySwitchState(ActionState.Pending, ActionState.InProgress);
		}

		public bool TryFinishInvoke()
		{
			var switched = TrySwitchState(ActionState.InProgress, ActionState.Finished);
			if (!switched)
				return false;

			_waiter?.Set();

			return true;
		}

		private void TryCancel()
		{
			var switched = TrySwitchState(ActionState.Pending, ActionState.Cancelled);
			if (switched)
				_waiter?.Set();
		}

		private bool TrySwitchState(ActionState currentState, ActionState nextState)
		{
			var comparand = (int)currentState;
			// CompareExchange writes only when _state equals comparand and always returns the old
			// value. Example: from Pending (0), TryStartInvoke writes 3 and sees 0, so it returns
			// true; if TryCancel had already written 1, it sees 1 and returns false.
			var previousState = Interlocked.CompareExchange(ref _state, (int)nextState, comparand);
			return previousState == comparand;
		}
	}

	/// <summary>
	/// The values are not in lifecycle order; only Pending must stay 0, because that is the default
	/// of _state.
	/// </summary>
	private enum ActionState
	{
		Pending = 0,
		InProgress = 3,
		Cancelled = 1,
		Finished = 2,
	}
}

internal interface ICadContextExecutorInternal : ICadContextExecutor
{
	void InvokePendingActions();

	[UsedImplicitly]
	void CancelAllActions();
}
