/*
 * Tests start-up, the two context executors, idle reactors and the command-line manager. Each test
 * starts the add-in through TestAddIn.Start, takes the services it needs from the start parameters
 * and drives the host by commands or dispatcher calls. Counters and flags captured in lambdas hold
 * the outcomes, which are asserted once the host has run.
 */
using Galmeria.CadInterop.Context;
using Galmeria.CadInterop.Exceptions;
using Galmeria.CadInterop.Reactors.ApplicationReactors;
using Galmeria.CadInterop.Services;
using Xunit;

namespace Galmeria.CadInterop.Tests;

/// <summary>Jobs A1-A6: the start, the executors, the idle tick and the command line.</summary>
public class StartTests
{
	/// <summary>
	/// Records the internal name of each command that is about to start, and can run an action at
	/// that moment.
	/// </summary>
	private sealed class CommandRecorder : IEditorReactor
	{
		public readonly List<string> Commands = [];
		public Action<string> OnCommand;
		public void CommandWillStart(CadEnvironment cadEnvironment, string interName)
		{
			Commands.Add(interName);
			OnCommand?.Invoke(interName);
		}
		public void CommandEnded(CadEnvironment cadEnvironment, string interName) { }
		public void CommandCanceled(CadEnvironment cadEnvironment, string interName) { }
		public void CommandFailed(CadEnvironment cadEnvironment, string interName) { }
		public void EndDwgOpen(CadEnvironment cadEnvironment, string filename, Objects.Primitives.CadDatabaseCookie database) { }
		public void DatabaseToBeDestroyed(CadEnvironment cadEnvironment, Objects.Primitives.CadDatabaseCookie database) { }
		public void DatabaseConstructed(CadEnvironment cadEnvironment, Objects.Primitives.CadDatabaseCookie database) { }
		public void SaveComplete(CadEnvironment cadEnvironment, Objects.Primitives.CadDatabaseCookie database, string actualName, bool isAutoSave) { }
		public void BeginQuit(CadEnvironment cadEnvironment) { }
		public void InitialDwgFileOpenComplete(CadEnvironment cadEnvironment, Objects.Primitives.CadDatabaseCookie database) { }
		public void BeginSave(CadEnvironment cadEnvironment, Objects.Primitives.CadDatabaseCookie database, string intendedName, bool isAutoSave) { }
		public void BeginDeepClone(CadEnvironment cadEnvironment, Objects.Primitives.CadDatabaseCookie databaseTo, Objects.Primitives.DbIdMappingCookie idMapping) { }
		public void AbortDeepClone(CadEnvironment cadEnvironment, Objects.Primitives.DbIdMappingCookie idMapping) { }
		public void EndDeepClone(CadEnvironment cadEnvironment, Objects.Primitives.DbIdMappingCookie idMapping) { }
	}

	[Fact]
	public void Init_gets_an_initialised_environment_and_Uninit_runs_at_QUIT()
	{
		var initialised = false;
		var uninitialised = false;
		using var host = TestAddIn.Start(p =>
		{
			// Every service handed to Init must already be present, and the locale code page must
			// equal the current culture's ANSI code page.
			initialised = p.CadEnvironment.IsInitialized && p.DispatcherCadContextExecutor != null
				&& p.OnIdleCadContextExecutor != null && p.CadCommandLineManager != null
				&& p.CadWindowHandle != 0 && p.LocaleCodePage == System.Globalization.CultureInfo.CurrentCulture.TextInfo.ANSICodePage;
		}, "QUIT");
		// The hook is set before Run, so it is in place when QUIT leads to Uninit, and it records
		// whether the environment was still initialised then.
		TestAddIn.OnUninit = p => uninitialised = p.CadEnvironment.IsInitialized;

		host.Run();
		host.Dispose();

		Assert.True(initialised);
		Assert.True(host.HasQuit);
		Assert.True(uninitialised);
	}

	[Fact]
	public void An_exception_of_a_reactor_reaches_UnhandledException_and_is_swallowed_only_when_handled()
	{
		var reactor = new CommandRecorder { OnCommand = _ => throw new InvalidOperationException("boom") };
		var handled = true;
		var seen = new List<Exception>();
		CadUnhandledExceptionEventHandler handler = (_, e) =>
		{
			seen.Add((Exception)e.ExceptionObject);
			e.IsHandled = handled;
		};
		using var host = TestAddIn.Start(p =>
		{
			p.CadEnvironment.UnhandledException += handler;
			p.CadEnvironment.EditorReactorRegistrator.Registrate(reactor);
		});
		try
		{
			// With the handler marking the exception handled, FOO raises nothing and the handler
			// has seen one exception.
			host.Execute("FOO");
			handled = false;
			// Once handling is off, the same exception escapes from Execute to the caller.
			Assert.Throws<InvalidOperationException>(() => host.Execute("BAR"));
			// Unhandled, it reaches the handler from the reactor's loop and again from the event.
			Assert.Equal(3, seen.Count);
			Assert.All(seen, e => Assert.Equal("boom", e.Message));
		}
		finally
		{
			CadApplication.UnhandledException -= handler;
		}
	}

	[Fact]
	public void Dispatcher_executor_runs_on_the_CAD_thread_and_reports_done_failed_and_cancelled()
	{
		IDispatcherCadContextExecutor executor = null;
		using var host = TestAddIn.Start(p => executor = p.DispatcherCadContextExecutor);
		var done = 0;
		var failed = 0;
		var cancelled = 0;
		executor.ActionDone += _ => done++;
		executor.ActionFailed += _ => failed++;
		executor.ActionCancelled += _ => cancelled++;
		var threadId = 0;

		// The first Execute completes and the second throws, giving one done and one failed.
		executor.Execute(_ => threadId = Environment.CurrentManagedThreadId, CancellationToken.None);
		executor.Execute(_ => throw new WasOpenForWriteException(), CancellationToken.None);
		using var sent = new ManualResetEventSlim();
		// Send runs the action without waiting; the wait shows that it ran, and that is the second
		// done.
		executor.Send(_ => sent.Set());
		Assert.True(sent.Wait(5000));

		using var release = new ManualResetEventSlim();
		// Blocking the dispatcher keeps the next two actions queued until they are cancelled.
		host.Dispatcher.Send(() => release.Wait(5000), Galmeria.GalmeriaDispatcherPriority.Normal);
		var waiting = Task.Run(() => executor.Execute(_ => { }, CancellationToken.None));
		var ran = 0;
		executor.Send(_ => ran++);
		Thread.Sleep(100);
		((IDispatcherCadContextExecutorInternal)executor).CancelAllActions();
		executor.Send(_ => ran++);
		// The cancelled Execute returns, so its task completes while the dispatcher is still
		// blocked.
		Assert.True(waiting.Wait(5000));
		release.Set();
		// An empty Execute waits until the dispatcher has drained its queue before the counts are
		// read.
		host.Dispatcher.Execute(() => { });

		Assert.Equal(host.Dispatcher.ThreadId, threadId);
		Assert.Equal((2, 1, 3, 0), (done, failed, cancelled, ran));
	}

	[Fact]
	public void On_idle_executor_runs_an_action_at_the_next_idle_tick_not_before()
	{
		IOnIdleCadContextExecutor executor = null;
		using var host = TestAddIn.Start(p => executor = p.OnIdleCadContextExecutor);
		var ran = 0;
		// An ordinary dispatcher turn does not run an action queued to the idle executor.
		host.Dispatcher.Execute(() => executor.Send(_ => ran++));
		host.Dispatcher.Execute(() => { });
		Assert.Equal(0, ran);

		// An empty command gives the host an idle tick, which runs the queued action.
		host.Execute("");

		Assert.Equal(1, ran);

		// Disposed while a caller waits in Execute for its queued action, it releases the caller.
		var disposed = new CadContextExecutor(host.Dispatcher.ThreadId, new CadEnvironmentInternalProvider(), Logging.EmptyLogger.Instance);
		var waiting = Task.Run(() => disposed.Execute(_ => ran++, CancellationToken.None));
		Thread.Sleep(100);
		disposed.Dispose();
		Assert.True(SpinWait.SpinUntil(() => waiting.IsCompleted, 5000));
		Assert.Equal(1, ran);
	}

	private sealed class IdleReactor : IOnIdleReactor
	{
		public bool Wanted;
		public int Asked;
		public int Ran;
		public bool NeedToReact()
		{
			Asked++;
			return Wanted;
		}
		/// <summary>
		/// Ran counts only calls made while the environment is initialised.
		/// </summary>
		public void OnIdle(CadEnvironment environment) => Ran += environment.IsInitialized ? 1 : 0;
	}

	[Fact]
	public void Idle_reactor_is_asked_at_each_tick_and_runs_when_it_wants_to()
	{
		var reactor = new IdleReactor();
		using var host = TestAddIn.Start(p => p.CadEnvironment.OnIdleReactorRegistrator.InitializeReactor(reactor));

		// The first tick asks the reactor but does not run it; the second tick asks again and runs
		// it, which gives Asked 2 and Ran 1.
		host.Execute("");
		reactor.Wanted = true;
		host.Execute("");

		Assert.Equal((2, 1), (reactor.Asked, reactor.Ran));
	}

	[Fact]
	public void Command_line_manager_sends_an_interrupt_then_the_string_which_the_host_runs()
	{
		var reactor = new CommandRecorder();
		ICadCommandLineManager commandLine = null;
		using var host = TestAddIn.Start(p =>
		{
			commandLine = p.CadCommandLineManager;
			p.CadEnvironment.EditorReactorRegistrator.Registrate(reactor);
		}, "QUIT");

		Assert.True(commandLine.CanSendStringToExecute());
		// The string is accepted before Run, and the host runs it ahead of QUIT.
		Assert.True(commandLine.TrySendStringToExecute("HELLO"));
		host.Run();

		// QUIT produces no CommandWillStart, so HELLO is the only command recorded.
		Assert.Equal(["HELLO"], reactor.Commands);
	}

	private sealed class ActivationRecorder : IDocManagerReactor
	{
		public readonly List<string> Activated = [];
		public void DocumentActivated(CadEnvironment cadEnvironment, Objects.Primitives.CadDocumentCookie document)
			=> Activated.Add(document.Document.FileName);
		public void DocumentCreated(CadEnvironment cadEnvironment, Objects.Primitives.CadDocumentCookie document) { }
		public void DocumentToBeDestroyed(CadEnvironment cadEnvironment, Objects.Primitives.CadDocumentCookie document) { }
		public void DocumentDestroyed(CadEnvironment cadEnvironment, string fileName) { }
		public void DocumentLockModeChanged(CadEnvironment cadEnvironment, IDocManagerReactorController reactorController, Objects.Primitives.CadDocumentCookie document, Objects.Primitives.DocLockMode myPreviousMode, Objects.Primitives.DocLockMode myCurrentMode, Objects.Primitives.DocLockMode currentMode, string commandName) { }
		public void DocumentToBeActivated(CadEnvironment cadEnvironment, Objects.Primitives.CadDocumentCookie documentActivating) { }
		public void DocumentToBeDeactivated(CadEnvironment cadEnvironment, Objects.Primitives.CadDocumentCookie documentActivated) { }
		public void DocumentActivationModified(CadEnvironment cadEnvironment, bool activation) { }
	}

	[Fact]
	public void Interrupt_activates_the_document_of_the_database_interrupts_it_and_comes_back()
	{
		ICadCommandLineManager commandLine = null;
		var reactor = new ActivationRecorder();
		using var host = TestAddIn.Start(p => commandLine = p.CadCommandLineManager);
		var first = host.Documents.Active;
		host.Execute("NEW");
		var second = host.Documents.Active;
		// Registration happens on the dispatcher thread, after NEW, so activations from NEW are
		// not recorded.
		host.Dispatcher.Execute(() => host.Gate.DocManagerReactor.Registrate(reactor));

		// The first document is inactive, so the interrupt activates it, sends Ctrl+C and then
		// reactivates the second one.
		commandLine.TryInterruptAsync(first.Database.Id).Wait(5000);

		Assert.Equal([first.FileName, second.FileName], reactor.Activated);
		// The interrupt reaches the host as the Ctrl+C character.
		Assert.Equal("\u0003", host.ReadLine());
	}
}
