/*
 * Wraps the action that completed without error so that completion handlers receive it.
 */
using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Context;

/// <summary>
///     Аннотация для аргументов события <see cref="ActionDoneEventHandler" />.
/// </summary>
[PublicAPI]
public sealed class ActionDoneEventArgs: EventArgs
{
    /// <summary>
    /// This constructor is internal, so only this assembly creates these arguments, and the guard
    /// rejects a null action.
    /// </summary>
    internal ActionDoneEventArgs([NotNull] CadEnvironmentAction action)
    {
        Guard.ThrowIf.Argument.IsNull(action);
        Action = action;
    }
    
    [NotNull]
    public CadEnvironmentAction Action { get; }
}
