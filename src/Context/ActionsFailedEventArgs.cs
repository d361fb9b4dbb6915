/*
 * Carries a read-only list of CAD environment callbacks as event data, and pairs an optional
 * callback with an outcome of none, done or failed.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Context;

[PublicAPI]
public sealed class ActionsFailedEventArgs : EventArgs
{
	internal ActionsFailedEventArgs([NotNull][ItemNotNull] IReadOnlyList<Action<ICadEnvironment>> actions)
	{
		// Rejects a null list at construction so that Actions can be exposed as never null.
		Guard.ThrowIf.Argument.IsNull(actions, nameof(actions));

		Actions = actions;
	}

	[NotNull][ItemNotNull]
	public IReadOnlyList<Action<ICadEnvironment>> Actions { get; }
}

internal readonly struct PumpResult
{
	public PumpResult([CanBeNull] Action<ICadEnvironment> action, ActionInvokeResult actionInvokeResult)
	{
		Action = action;
		ActionInvokeResult = actionInvokeResult;
	}

	[CanBeNull]
	internal Action<ICadEnvironment> Action { get; }

	internal ActionInvokeResult ActionInvokeResult { get; }
}

internal enum ActionInvokeResult
{
	None,
	Done,
	Failed,
}
