using JetBrains.Annotations;

namespace Galmeria.CadInterop.Context;

/// <summary>
///     Represents a generic delegate to notify the subscribers that an action has been cancelled.
/// </summary>
[PublicAPI]
public delegate void ActionCancelledEventHandler([NotNull] ActionCancelledEventArgs eventArgs);
