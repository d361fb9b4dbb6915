using JetBrains.Annotations;

namespace Galmeria.CadInterop;

/// <summary>
/// Handles an exception that an add-in callback let escape; set IsHandled to swallow it.
/// </summary>
[PublicAPI]
public delegate void CadUnhandledExceptionEventHandler([NotNull] object sender, [NotNull] CadUnhandledExceptionEventArgs eventArgs);
