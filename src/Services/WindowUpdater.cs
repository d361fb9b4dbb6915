/*
 * Once a second, asks Windows to paint any pending invalid region of one native window. A
 * thread-pool timer fires every UpdatePeriod and hands the UpdateWindow call to the dispatcher at
 * ApplicationIdle priority, instead of making the call from the timer thread. Disposal stops the
 * timer and waits for any running callback to finish.
 */
using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using Guard;
using Nanosoft.Scaffolding;

namespace Galmeria.CadInterop.Services;

[UsedImplicitly]
internal sealed class WindowUpdater : Disposable
{
	[DllImport("User32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
	private static extern bool UpdateWindow(IntPtr hWnd);

	internal WindowUpdater(IntPtr windowHandle, [NotNull] IGalmeriaDispatcher dispatcher)
	{
		Guard.ThrowIf.Argument.IsIntPtrZero(windowHandle);
		Guard.ThrowIf.Argument.IsNull(dispatcher);
		_dispatcher = dispatcher;

		// The handle is captured once, so every tick reuses the same delegate.
		_updateWindowCallback = () => UpdateWindow(windowHandle);
		_updateTimer = new System.Threading.Timer(UpdateMainWindow, null, UpdatePeriod, UpdatePeriod);
	}

	private static readonly TimeSpan UpdatePeriod = TimeSpan.FromSeconds(1d);

	[NotNull]
	private readonly Action _updateWindowCallback;

	[NotNull]
	private readonly IGalmeriaDispatcher _dispatcher;

	[NotNull]
	private readonly System.Threading.Timer _updateTimer;

	/// <inheritdoc />
	protected override void FreeManagedResources()
	{
		using System.Threading.ManualResetEvent manualResetEvent = new System.Threading.ManualResetEvent(false);
		// Timer.Dispose(WaitHandle) returns false if the timer was already disposed. Otherwise it
		// signals the event once all queued callbacks have completed, and WaitOne below blocks
		// until then, so no tick runs after this method returns.
		Guard.ThrowIf.Precondition.Failed(_updateTimer.Dispose(manualResetEvent), "timerDisposedAtFirstTime");
		manualResetEvent.WaitOne();
	}

	private void UpdateMainWindow(object state) =>
		_dispatcher.Send(_updateWindowCallback, GalmeriaDispatcherPriority.ApplicationIdle);
}
