/*
 * Wraps the action whose run was cancelled so that cancellation handlers receive it.
 */
using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Context;

/// <summary>
///     Аннотация для аргументов события <see cref="ActionCancelledEventHandler" />.
/// </summary>
[PublicAPI]
public sealed class ActionCancelledEventArgs: EventArgs
{
    /// <summary>
    /// This constructor is internal, so only this assembly creates these arguments, and the guard
    /// rejects a null action.
    /// </summary>
    internal ActionCancelledEventArgs([NotNull] CadEnvironmentAction action)
    {
        Guard.ThrowIf.Argument.IsNull(action);
        Action = action;
    }
    
    [NotNull]
    public CadEnvironmentAction Action  { get; }
}
