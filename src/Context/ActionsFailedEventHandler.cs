/*
 * Handler signature taking a sender and event data holding the callback list.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Context;

[PublicAPI]
public delegate void ActionsFailedEventHandler(
	[NotNull] object sender,
	[NotNull] ActionsFailedEventArgs eventArgs);
