/*
 * Wraps the action whose run failed so that failure handlers receive it.
 */
using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Context;

/// <summary>
///     Аннотация для аргументов события <see cref="ActionFailedEventHandler"/>.
/// </summary>
[PublicAPI]
public sealed class ActionFailedEventArgs: EventArgs
{
    /// <summary>
    /// This constructor is internal, so only this assembly creates these arguments, and the guard
    /// rejects a null action.
    /// </summary>
    internal ActionFailedEventArgs([NotNull] CadEnvironmentAction action)
    {
        Guard.ThrowIf.Argument.IsNull(action);
        Action = action;
    }
    
    [NotNull]
    public CadEnvironmentAction Action { get; }
}
