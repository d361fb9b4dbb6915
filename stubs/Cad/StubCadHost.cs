// Stand-in CAD host: not a CAD system. A plain in-memory host that implements the library's host
// interfaces and raises the host's events, so that the library's own code runs.
using System.Collections.Concurrent;
using System.Reflection;
using Galmeria.CadInterop;
using Galmeria.CadInterop.Logging;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.ApplicationReactors;
using Galmeria.CadInterop.Services;
using Nanosoft.Common.Logging;

namespace Galmeria.Cad.Stub;

/// <summary>
/// The host program: its UI thread is a <see cref="GalmeriaDispatcher"/>, its command line reads
/// lines. Host commands are NEW, OPEN file, SAVE file, CLOSE and QUIT; any other word is a command
/// that the editor reactors hear. After each line an idle tick runs.
/// </summary>
public sealed class StubCadHost : IDisposable, ICadCommandLineManagerInternal, ICadWindowManager,
	IDocManagerReactorControllerFactory, IQuitReactorControllerFactory
{
	private readonly GalmeriaDispatcher _dispatcher = new();
	private readonly TextReader _input;
	private readonly ConcurrentQueue<string> _sentStrings = new();
	private StubReactorController _lastQuitController;
	private bool _interrupted;

	public StubCadHost(TextReader input, TextWriter output)
	{
		_input = input;
		Output = output;
		_dispatcher.UnhandledException += exception => Output.WriteLine($"Error: {exception.Message}");
	}

	public TextWriter Output { get; }

	public bool HasQuit { get; private set; }

	/// <summary>The command that runs now; null while the host is quiescent.</summary>
	internal string ActiveCommand { get; private set; }

	internal IGalmeriaDispatcher Dispatcher => _dispatcher;
	internal ILogger Logger { get; private set; }
	internal StubObjectReactors ObjectReactors { get; private set; }
	internal Gate Gate { get; private set; }
	internal StubDocManager Documents { get; private set; }
	internal StubCustomObjects CustomObjects { get; private set; }
	internal StubContextMenus ContextMenus { get; private set; }
	internal StubPalettes Palettes { get; private set; }
	internal StubOsnaps Osnaps { get; private set; }

	/// <summary>
	/// Builds the gate on the UI thread with one new document and starts the add-ins.
	/// </summary>
	public void Start(IEnumerable<Assembly> addInAssemblies) => _dispatcher.Execute(() =>
	{
		Documents = new StubDocManager(this);
		Logger = new ConsoleLogger(Output);
		ObjectReactors = new StubObjectReactors(this);
		var configuration = new GateConfigurationParameters(Logger, new ConsoleLogger(Output), _dispatcher, false);
		CustomObjects = new StubCustomObjects(this);
		ContextMenus = new StubContextMenus(this);
		Palettes = new StubPalettes();
		Osnaps = new StubOsnaps(this);
		Gate = new Gate(configuration, new StubCommandManager(), CustomObjects, ContextMenus,
			Documents, ContextMenus, new StubInput(this), this, new StubObjectServices(this), new StubInput(this),
			Palettes, Osnaps, Osnaps, Documents, new StubObjectServices(this), this,
			new StubMeshConverter(this), new StubProtectionManager(), new StubEnvironmentVariables(), new StubPartsManipulator(this),
			new StubFlattenService(this), this, this);
		Documents.NewDocument();
		Gate.Start(addInAssemblies);
	});

	/// <summary>
	/// Reads command lines until QUIT or the end of input. Each line runs on the UI thread.
	/// </summary>
	public void Run()
	{
		while (!HasQuit && ReadLine() is { } line)
			Execute(line);
	}

	/// <summary>Runs one command line on the UI thread, then an idle tick.</summary>
	public void Execute(string line) => _dispatcher.Execute(() =>
	{
		RunLine(line);
		Gate.OnIdleReactor.OnIdle();
	});

	/// <summary>
	/// The next line of the command line: a sent string first, else typed input. Ctrl+C ("\u0003")
	/// typed while a command runs cancels that command.
	/// </summary>
	internal string ReadLine()
	{
		var line = _sentStrings.TryDequeue(out var sent) ? sent : _input.ReadLine();
		if (line?.Trim() == InterruptCommand && ActiveCommand != null)
			_interrupted = true;
		return line;
	}

	private void RunLine(string line)
	{
		var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0] == InterruptCommand)
			return;
		var argument = words.Length > 1 ? words[1] : null;
		switch (words[0].ToUpperInvariant())
		{
			case "NEW":
				Documents.NewDocument();
				break;
			case "OPEN" when argument != null:
				Documents.OpenFile(argument);
				break;
			case "SAVE" when argument != null:
				Documents.SaveActive(argument);
				break;
			case "CLOSE":
				Documents.CloseDocument(Documents.Active);
				break;
			case "QUIT":
				Gate.EditorReactor.BeginQuit();
				Gate.QuitReactor.BeginQuit();
				HasQuit = _lastQuitController?.IsVetoed != true;
				_lastQuitController = null;
				break;
			default:
				RunCommand(words[0].ToUpperInvariant(), argument);
				break;
		}
	}

	/// <summary>
	/// Runs a command in the active document, as a host does: it locks the document for write (a
	/// vetoed lock refuses the command), the document leaves its quiescent state, the editor
	/// reactors hear that the command starts, then that it ended, was cancelled by Ctrl+C at a
	/// prompt, or failed with an exception (which the host reports); then the lock is given back
	/// and the document is quiescent again.
	/// </summary>
	private void RunCommand(string command, string argument)
	{
		var document = Documents.Active;
		if (document != null && !document.Lock(DocLockMode.Write, command))
		{
			Output.WriteLine($"{command}: the document is not available.");
			return;
		}
		ActiveCommand = command;
		_interrupted = false;
		try
		{
			document?.Reactors.InputContext.EndQuiescentState();
			Gate.EditorReactor.CommandWillStart(command);
			try
			{
				StubHostCommands.Run(this, document, command, argument);
			}
			catch (Exception e)
			{
				Output.WriteLine($"Error: {e.Message}");
				Gate.EditorReactor.CommandFailed(command);
				return;
			}
			if (_interrupted)
			{
				Output.WriteLine("*Cancel*");
				Gate.EditorReactor.CommandCanceled(command);
			}
			else
				Gate.EditorReactor.CommandEnded(command);
		}
		finally
		{
			ActiveCommand = null;
			// A command may have closed its document: only one still open is unlocked.
			if (document != null && ((IDocManager)Documents).GetDocuments().Contains(document))
			{
				document.Unlock();
				document.Reactors.InputContext.BeginQuiescentState();
			}
		}
	}

	private const string InterruptCommand = "\u0003";

	public void Dispose()
	{
		if (Gate == null)
			return;
		_dispatcher.Execute(Gate.Dispose);
		Gate = null;
		_dispatcher.Dispose();
	}

	bool ICadCommandLineManagerInternal.TrySendStringToExecute(string @string, bool activate, bool wrapUpInactiveDoc, bool echoString)
	{
		if (Documents.Active == null)
			return false;
		if (echoString)
			Output.WriteLine(@string);
		_sentStrings.Enqueue(@string);
		return true;
	}

	bool ICadCommandLineManagerInternal.CanSendStringToExecute() => Documents.Active != null && ActiveCommand == null;

	/// <summary>A plain nonzero handle: the stand-in has no window.</summary>
	nint ICadWindowManager.GetCadWindowHandler() => 1;

	IDocManagerReactorControllerInternal IDocManagerReactorControllerFactory.Create() => Documents.LastLockController = new StubReactorController();

	IQuitReactorControllerInternal IQuitReactorControllerFactory.Create() => _lastQuitController = new StubReactorController();
}

/// <summary>The controller of one event: a reactor may veto it.</summary>
internal sealed class StubReactorController : IDocManagerReactorControllerInternal, IQuitReactorControllerInternal
{
	public bool IsVetoed { get; private set; }
	public void Veto() => IsVetoed = true;
	public void Dispose() { }
}

/// <summary>Writes log lines to the host's output.</summary>
internal sealed class ConsoleLogger(TextWriter output) : ILogger, ILoggerLevelMonitor
{
	public bool IsLevelEnabled(LogEventLevel level) => level >= LogEventLevel.Warning;
	public void Log(LogEventLevel level, string message) => Write(level, message);
	public void Log<T>(LogEventLevel level, string format, T parameter) => Write(level, format, parameter);
	public void Log<T1, T2>(LogEventLevel level, string format, T1 parameter1, T2 parameter2) => Write(level, format, parameter1, parameter2);
	public void Log<T1, T2, T3>(LogEventLevel level, string format, T1 parameter1, T2 parameter2, T3 parameter3) => Write(level, format, parameter1, parameter2, parameter3);
	public void Log(LogEventLevel level, string format, params object[] parameters) => Write(level, format, parameters);

	private void Write(LogEventLevel level, string format, params object[] parameters)
	{
		if (IsLevelEnabled(level))
			output.WriteLine($"{level}: {format} {string.Join(", ", parameters)}");
	}
}
