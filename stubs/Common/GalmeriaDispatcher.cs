// Stand-in for the maker's common library (dispatcher): one thread running a queue of actions.
using System.Collections.Concurrent;

namespace Galmeria;

public enum GalmeriaDispatcherPriority
{
	ApplicationIdle,
	Normal,
}

public interface IGalmeriaDispatcher
{
	int ThreadId { get; }

	/// <summary>Queues the action and returns at once; it runs in its turn even when the token is
	/// cancelled (the action checks for its own cancellation).</summary>
	void Send(Action action, GalmeriaDispatcherPriority priority, CancellationToken cancellationToken = default);

	/// <summary>Runs the action on the dispatcher thread and waits for it; TaskCanceledException when
	/// the token is cancelled before it ran.</summary>
	void Execute(Action action, GalmeriaDispatcherPriority priority = GalmeriaDispatcherPriority.Normal,
		CancellationToken cancellationToken = default);

	void Invoke(Action action);
}

/// <summary>
/// Runs queued actions on its own thread, Normal before ApplicationIdle.
/// </summary>
public sealed class GalmeriaDispatcher : IGalmeriaDispatcher, IDisposable
{
	private readonly BlockingCollection<(Action Action, GalmeriaDispatcherPriority Priority)> _queue = new();
	private readonly List<Action> _idle = [];
	private readonly Thread _thread;

	public GalmeriaDispatcher()
	{
		_thread = new Thread(Run) { IsBackground = true, Name = nameof(GalmeriaDispatcher) };
		_thread.Start();
	}

	public int ThreadId => _thread.ManagedThreadId;

	/// <summary>Thrown by an action queued with Send; the host decides what to do with it.</summary>
	public event Action<Exception> UnhandledException;

	public void Send(Action action, GalmeriaDispatcherPriority priority, CancellationToken cancellationToken = default)
		=> _queue.Add((action, priority));

	public void Execute(Action action, GalmeriaDispatcherPriority priority = GalmeriaDispatcherPriority.Normal,
		CancellationToken cancellationToken = default)
	{
		if (Environment.CurrentManagedThreadId == ThreadId)
		{
			action();
			return;
		}

		var done = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
		Send(() =>
		{
			// A cancelled wait has already given up on the action: it does not run.
			if (cancellationToken.IsCancellationRequested)
				return;
			try
			{
				action();
				done.TrySetResult();
			}
			catch (Exception exception)
			{
				done.TrySetException(exception);
			}
		}, priority, cancellationToken);
		using (cancellationToken.Register(() => done.TrySetCanceled(cancellationToken)))
			done.Task.GetAwaiter().GetResult();
	}

	public void Invoke(Action action) => Execute(action);

	public void Dispose() => _queue.CompleteAdding();

	private void Run()
	{
		while (true)
		{
			if (!_queue.TryTake(out var item, _idle.Count > 0 ? 0 : Timeout.Infinite))
			{
				if (_queue.IsAddingCompleted)
					return;
				var idleAction = _idle[0];
				_idle.RemoveAt(0);
				RunOne(idleAction);
				continue;
			}

			if (item.Priority == GalmeriaDispatcherPriority.ApplicationIdle)
				_idle.Add(item.Action);
			else
				RunOne(item.Action);
		}
	}

	private void RunOne(Action action)
	{
		try
		{
			action();
		}
		catch (Exception exception)
		{
			UnhandledException?.Invoke(exception);
		}
	}
}
