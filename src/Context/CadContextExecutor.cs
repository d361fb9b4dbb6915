#region Usings

using System.Collections.Concurrent;
using System.Threading;

using JetBrains.Annotations;

using Galmeria.CadInterop.Logging;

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

/// <summary>
/// Internal side of a dispatcher-based executor; it adds only CancelAllActions on top of the public
/// scheduling contract of ICadContextExecutor.
/// </summary>
public interface IDispatcherCadContextExecutorInternal : IDispatcherCadContextExecutor, ICadContextExecutor
{
    /// <summary>
    /// Cancels every action still queued. Each cancelled action is reported through ActionCancelled
    /// rather than ActionDone or ActionFailed.
    /// </summary>
    [UsedImplicitly]
    void CancelAllActions();
}

/// <summary>
/// Executor that holds actions until the CAD host reports an idle moment, then runs them in one
/// batch from InvokePendingActions.
/// </summary>
internal interface IOnIdleCadContextExecutorInternal : IOnIdleCadContextExecutor, ICadContextExecutor
{
    #region Public Methods

    /// <summary>
    ///     This method is being called when no other Autodesk's internal operation is in progress.
    /// </summary>
    void InvokePendingActions();

    /// <summary>
    /// Drops the actions still waiting for the next idle call. Ones that have already started are
    /// not affected by this contract.
    /// </summary>
    [UsedImplicitly]
    void CancelAllActions();

    #endregion
}
