/*
 * Raises one process-wide event for an unhandled exception and reports whether a subscriber marked
 * it as handled.
 */
using System;
using JetBrains.Annotations;
using Guard;

namespace Galmeria.CadInterop;

internal static class CadApplication
{
	[CanBeNull] internal static event CadUnhandledExceptionEventHandler UnhandledException;

	[MustUseReturnValue]
	internal static bool OnUnhandledException([NotNull] object sender, [NotNull] Exception exception)
	{
		ThrowIf.Argument.IsNull(sender);
		ThrowIf.Argument.IsNull(exception);
		CadUnhandledExceptionEventArgs args = new(exception, false);
		UnhandledException?.Invoke(sender, args);
		// This is read after all subscribers have run, so it returns the last value they left;
		// with no subscribers it returns what the constructor set.
		return args.IsHandled;
	}
}
