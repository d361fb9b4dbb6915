/*
 * Tests that each kind of reactor hears host events at the right moment, in the right order and
 * with the right arguments. Most tests pass a setup action and a list of command-line inputs to
 * TestAddIn.Start, then call Run and compare the reactor's log with the exact sequence expected.
 * The Recorder and ObjectRecorder classes implement many reactor interfaces at once, so one
 * instance can be registered with several registrars and all its events land in one shared log. A
 * few Recorder fields change how it answers (veto, self-removal, tooltip, point filter), and each
 * test sets them before the host starts.
 */
using Galmeria.CadInterop.Context;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.DatabaseReactors;
using Galmeria.CadInterop.Reactors.ObjectReactors;
using Galmeria.CadInterop.Reactors.ApplicationReactors;
using Galmeria.CadInterop.Reactors.InputContextReactors;
using Galmeria.CadInterop.Reactors.InputPointFiltering;
using Galmeria.CadInterop.Reactors.InputPointMonitoring;
using Galmeria.CadInterop.Reactors.SelectionSetReactor;
using Galmeria.CadInterop.Reactors.ViewReactor;
using Xunit;

namespace Galmeria.CadInterop.Tests;

/// <summary>Jobs D1-D6, D8-D11 (D7 is in CustomObjectTests): the reactors the stand-in host raises at their moments.</summary>
public class ReactorTests
{
	/// <summary>Writes each event it hears to one log.</summary>
	private sealed class Recorder : IEditorReactor, IDocManagerReactor, IQuitReactor, IInputContextReactor, IViewReactor,
		ISelectionSetReactor, IInputPointMonitor, IInputPointFilter
	{
		/// <summary>
		/// Entries are short strings so the tests can compare the whole event sequence with one
		/// Assert.Equal.
		/// </summary>
		public readonly List<string> Log = [];
		/// <summary>
		/// When true, both DocumentLockModeChanged and BeginQuit(IQuitReactorController) veto
		/// through the controller they are handed.
		/// </summary>
		public bool Veto;
		/// <summary>
		/// When true, BeginQuiescentState removes this recorder as an input-context reactor of the
		/// active document, so it hears no further quiescence events.
		/// </summary>
		public bool RemoveAtBegin;
		/// <summary>
		/// An empty tooltip makes MonitorInputPoint report that it has no tooltip.
		/// </summary>
		public string Tooltip = "";
		/// <summary>
		/// Returning null rejects the raw point, and any other point replaces it; the default
		/// returns the point unchanged.
		/// </summary>
		public Func<CadPoint3D, CadPoint3D?> Filter = p => p;

		/// <summary>
		/// Logs documents by file name only, such as Drawing1.dwg, so the expected entries do not
		/// depend on the folder.
		/// </summary>
		private static string Name(CadDocumentCookie document) => Path.GetFileName(document.Document.FileName);

		public void CommandWillStart(CadEnvironment cadEnvironment, string interName) => Log.Add($"WillStart {interName}");
		public void CommandEnded(CadEnvironment cadEnvironment, string interName) => Log.Add($"Ended {interName}");
		public void CommandCanceled(CadEnvironment cadEnvironment, string interName) => Log.Add($"Canceled {interName}");
		public void CommandFailed(CadEnvironment cadEnvironment, string interName) => Log.Add($"Failed {interName}");
		public void EndDwgOpen(CadEnvironment cadEnvironment, string filename, CadDatabaseCookie database) => Log.Add("EndDwgOpen");
		public void DatabaseToBeDestroyed(CadEnvironment cadEnvironment, CadDatabaseCookie database) => Log.Add("DatabaseToBeDestroyed");
		public void DatabaseConstructed(CadEnvironment cadEnvironment, CadDatabaseCookie database) => Log.Add("DatabaseConstructed");
		public void SaveComplete(CadEnvironment cadEnvironment, CadDatabaseCookie database, string actualName, bool isAutoSave) => Log.Add("SaveComplete");
		public void BeginQuit(CadEnvironment cadEnvironment) => Log.Add("BeginQuit");
		public void InitialDwgFileOpenComplete(CadEnvironment cadEnvironment, CadDatabaseCookie database) { }
		public void BeginSave(CadEnvironment cadEnvironment, CadDatabaseCookie database, string intendedName, bool isAutoSave) => Log.Add("BeginSave");
		public void BeginDeepClone(CadEnvironment cadEnvironment, CadDatabaseCookie databaseTo, DbIdMappingCookie idMapping) { }
		public void AbortDeepClone(CadEnvironment cadEnvironment, DbIdMappingCookie idMapping) { }
		public void EndDeepClone(CadEnvironment cadEnvironment, DbIdMappingCookie idMapping) { }

		/// <summary>
		/// Document manager events from here to DocumentActivated log the document's file name, so
		/// the expected entries can name Drawing1.dwg and Drawing2.dwg.
		/// </summary>
		public void DocumentCreated(CadEnvironment cadEnvironment, CadDocumentCookie document) => Log.Add($"Created {Name(document)}");
		public void DocumentToBeDestroyed(CadEnvironment cadEnvironment, CadDocumentCookie document) => Log.Add($"ToBeDestroyed {Name(document)}");
		public void DocumentDestroyed(CadEnvironment cadEnvironment, string fileName) => Log.Add($"Destroyed {fileName}");
		public void DocumentLockModeChanged(CadEnvironment cadEnvironment, IDocManagerReactorController reactorController, CadDocumentCookie document,
			DocLockMode myPreviousMode, DocLockMode myCurrentMode, DocLockMode currentMode, string commandName)
		{
			// The log keeps this reactor's previous and current lock modes and the command, such
			// as "NotLocked>Write LINE"; the currentMode argument is not logged.
			Log.Add($"Lock {Name(document)} {myPreviousMode}>{myCurrentMode} {commandName}");
			if (Veto)
				reactorController.Veto();
		}
		public void DocumentToBeActivated(CadEnvironment cadEnvironment, CadDocumentCookie documentActivating) => Log.Add($"ToBeActivated {Name(documentActivating)}");
		public void DocumentToBeDeactivated(CadEnvironment cadEnvironment, CadDocumentCookie documentActivated) => Log.Add($"ToBeDeactivated {Name(documentActivated)}");
		public void DocumentActivationModified(CadEnvironment cadEnvironment, bool activation) => Log.Add($"Activation {activation}");
		public void DocumentActivated(CadEnvironment cadEnvironment, CadDocumentCookie document) => Log.Add($"Activated {Name(document)}");

		/// <summary>
		/// The quit controller overload logs "Quit", while the editor overload without a controller
		/// logs "BeginQuit", so the two are told apart in the log.
		/// </summary>
		public void BeginQuit(IQuitReactorController quitReactorController)
		{
			Log.Add("Quit");
			if (Veto)
				quitReactorController.Veto();
		}

		public void BeginQuiescentState(CadEnvironment cadEnvironment)
		{
			// The flag shows whether the document manager is in application context when
			// quiescence begins or ends.
			Log.Add($"BeginQuiescent {cadEnvironment.DocManager.IsApplicationContext()}");
			if (RemoveAtBegin)
				cadEnvironment.InputContextReactorRegister.RemoveInputContextReactor(cadEnvironment.DocManager.ActiveDocument(), this);
		}
		public void EndQuiescentState(CadEnvironment cadEnvironment) => Log.Add($"EndQuiescent {cadEnvironment.DocManager.IsApplicationContext()}");

		/// <summary>
		/// Invariant formatting keeps the matrix values printed as 0.2 and -0.4 whatever the
		/// current culture.
		/// </summary>
		public void ViewUpdated(CadDocumentCookie documentCookie, ViewProps viewProps)
			=> Log.Add(FormattableString.Invariant($"ViewUpdated {viewProps.ViewPortId} {viewProps.WorldToEye[0, 0]} {viewProps.WorldToEye[0, 3]} {viewProps.WorldToEye[1, 3]}"));
		/// <summary>
		/// Sorting the view ids makes the entry independent of the set's iteration order.
		/// </summary>
		public void ViewsSetChanged(CadDocumentCookie documentCookie, IReadOnlySet<nuint> actualViewIds) => Log.Add($"Views {string.Join(",", actualViewIds.Order())}");

		public void SelectionChanged(CadEnvironment cadEnvironment, SelectionSet selectionSet, CadDatabaseId databaseId)
			=> Log.Add($"Selection {selectionSet.Items.Count}");

		public InputPointMonitorResult MonitorInputPoint(CadEnvironment cadEnvironment, InputPointMonitorParameters parameters)
			=> new(Tooltip.Length > 0, $"{Tooltip}{parameters.ComputedPoint.X}");

		/// <summary>
		/// A filtered point yields a result whose first argument is true only when the point
		/// changed, and which carries the tooltip "filtered "; a null filter result yields no point
		/// and true as the last argument, which the filter test expects to make the prompt ask
		/// again.
		/// </summary>
		public InputPointFilterResult ProcessInputPoint(CadEnvironment cadEnvironment, InputPointFilterParameters parameters)
			=> Filter(parameters.RawPoint) is { } point
				? new(point != parameters.RawPoint, point, true, true, "filtered ", false)
				: new(false, default, true, false, "", true);
	}

	[Fact]
	public void Editor_reactors_hear_commands_end_be_cancelled_at_a_prompt_and_fail_and_the_databases_and_quit()
	{
		// A filter that always throws makes the second ID command fail once it receives the point
		// 1,2.
		var reactor = new Recorder { Filter = _ => throw new InvalidOperationException("boom") };
		// GetTempFileName creates the file, so the later SAVE and OPEN commands work on a path
		// that already exists.
		var file = Path.GetTempFileName();
		// The filter's exception reaches UnhandledException and, left unhandled, fails the command.
		CadUnhandledExceptionEventHandler unhandled = (_, e) => e.IsHandled = false;
		// Inputs trace to the expected log: LINE ends normally, Ctrl+C cancels the first ID at its
		// prompt, the filter throws on the second ID's point, NEW constructs a database, CLOSE
		// destroys one, SAVE gives BeginSave and SaveComplete, OPEN constructs one and ends the
		// open, and QUIT begins the quit.
		using var host = TestAddIn.Start(p =>
		{
			p.CadEnvironment.UnhandledException += unhandled;
			p.CadEnvironment.EditorReactorRegistrator.Registrate(reactor);
			p.CadEnvironment.InputPointFilterRegister.SetInputPointFilter(p.CadEnvironment.DocManager.ActiveDocument(), reactor);
		}, "LINE", "ID", "\u0003", "ID", "1,2", "NEW", "CLOSE", $"SAVE {file}", $"OPEN {file}", "QUIT");

		try
		{
			host.Run();
		}
		finally
		{
			// The finally block removes the handler from CadApplication.UnhandledException whether
			// or not Run throws.
			CadApplication.UnhandledException -= unhandled;
		}

		// Only LINE and ID produce command entries; NEW, CLOSE, SAVE, OPEN and QUIT appear only as
		// database or quit events.
		Assert.Equal(["WillStart LINE", "Ended LINE", "WillStart ID", "Canceled ID", "WillStart ID", "Failed ID",
			"DatabaseConstructed", "DatabaseToBeDestroyed", "BeginSave", "SaveComplete", "DatabaseConstructed", "EndDwgOpen",
			"BeginQuit"], reactor.Log);
		// The failed command's exception message also reaches the host's output.
		Assert.Contains("Error: boom", host.Output.ToString());
	}

	[Fact]
	public void Document_manager_reactors_hear_documents_created_switched_locked_and_closed()
	{
		var reactor = new Recorder();
		using var host = TestAddIn.Start(p =>
		{
			p.CadEnvironment.DocManagerReactorRegistrator.Registrate(reactor);
			// The second Disable adds no log entry and a single Enable is enough to produce
			// "Activation True", as the first two expected entries show.
			p.CadEnvironment.DocManager.DisableDocumentActivation();
			p.CadEnvironment.DocManager.DisableDocumentActivation();
			p.CadEnvironment.DocManager.EnableDocumentActivation();
		}, "NEW", "LINE", "CLOSE");

		host.Run();

		// NEW creates and activates Drawing2, LINE takes a write lock and releases it, and CLOSE
		// destroys Drawing2 and reactivates Drawing1 without a deactivation entry for the closed
		// document.
		Assert.Equal(["Activation False", "Activation True", "Created Drawing2.dwg", "ToBeActivated Drawing2.dwg", "ToBeDeactivated Drawing1.dwg", "Activated Drawing2.dwg",
			"Lock Drawing2.dwg NotLocked>Write LINE", "Lock Drawing2.dwg Write>NotLocked LINE",
			"ToBeDestroyed Drawing2.dwg", "Destroyed Drawing2.dwg", "ToBeActivated Drawing1.dwg", "Activated Drawing1.dwg"], reactor.Log);
	}

	[Fact]
	public void A_vetoed_lock_leaves_the_document_unlocked_and_the_command_does_not_run()
	{
		var reactor = new Recorder { Veto = true };
		using var host = TestAddIn.Start(p =>
		{
			p.CadEnvironment.DocManagerReactorRegistrator.Registrate(reactor);
			// Registering as an editor reactor too shows that a vetoed lock stops the command
			// before CommandWillStart is ever raised.
			p.CadEnvironment.EditorReactorRegistrator.Registrate(reactor);
		}, "LINE");

		host.Run();

		// The only entry is the vetoed lock request; no unlock, WillStart or Ended entry follows.
		Assert.Equal(["Lock Drawing1.dwg NotLocked>Write LINE"], reactor.Log);
		Assert.Equal(DocLockMode.NotLocked, ((ICadDocument)host.Documents.Active).LockMode(true));
	}

	[Fact]
	public void Quit_reactors_each_get_the_controller_and_a_veto_stops_QUIT()
	{
		var first = new Recorder { Veto = true };
		var second = new Recorder();
		using var host = TestAddIn.Start(p =>
		{
			// Registration order puts the vetoing reactor first, yet the second reactor still
			// hears the quit.
			p.CadEnvironment.QuitReactorRegistrator.Registrate(first);
			p.CadEnvironment.QuitReactorRegistrator.Registrate(second);
		});

		host.Execute("QUIT");
		Assert.False(host.HasQuit);
		// Clearing the veto lets the second QUIT finish.
		first.Veto = false;
		host.Execute("QUIT");

		Assert.True(host.HasQuit);
		// Each reactor logs once per QUIT, so two QUIT commands give two entries each, including
		// the vetoed one.
		Assert.Equal((2, 2), (first.Log.Count, second.Log.Count));
	}

	[Fact]
	public void Input_context_reactors_hear_the_document_leave_and_regain_quiescence_around_a_command_until_removed()
	{
		var reactor = new Recorder { RemoveAtBegin = true };
		using var host = TestAddIn.Start(p =>
		{
			p.CadEnvironment.EditorReactorRegistrator.Registrate(reactor);
			p.CadEnvironment.InputContextReactorRegister.AddInputContextReactor(p.CadEnvironment.DocManager.ActiveDocument(), reactor);
		});

		// In the first LINE, the recorder hears quiescence end before the command starts and begin
		// again after it ends, and at that moment it removes itself.
		host.Execute("LINE");
		// The second LINE logs only editor events, because the recorder is no longer an
		// input-context reactor.
		host.Execute("LINE");

		Assert.Equal(["EndQuiescent False", "WillStart LINE", "Ended LINE", "BeginQuiescent True", "WillStart LINE", "Ended LINE"], reactor.Log);
	}

	[Fact]
	public void View_reactors_hear_the_view_set_after_VPORTS_and_the_view_after_ZoomTo()
	{
		var reactor = new Recorder();
		using var host = TestAddIn.Start(p =>
		{
			p.CadEnvironment.ViewReactorManager.AddViewReactor(reactor);
			// ZoomTo raises ViewUpdated during setup, before VPORTS 3 raises the change of the
			// view set.
			p.CadEnvironment.DocManager.ZoomTo(p.CadEnvironment.DocManager.ActiveDocument(),
				new DbExtents(new CadPoint3D(0, 0, 0), new CadPoint3D(10, 4, 0)), 2);
		}, "VPORTS 3");

		host.Run();

		// The first viewport id is read from the log, because the expected entries depend on it.
		var view = reactor.Log[0].Split(' ')[1];
		// The matrix values 0.2, -1 and -0.4 are the scale 0.2 and the centre (5,2) of the extents
		// times -0.2; the three viewports have consecutive ids starting at the updated view.
		Assert.Equal([$"ViewUpdated {view} 0.2 -1 -0.4", $"Views {view},{nuint.Parse(view) + 1},{nuint.Parse(view) + 2}"], reactor.Log);
	}

	[Fact]
	public void Selection_set_reactors_hear_when_the_selection_changes()
	{
		var reactor = new Recorder();
		using var host = TestAddIn.Start(p =>
		{
			var document = p.CadEnvironment.DocManager.ActiveDocument();
			p.CadEnvironment.SelectionSetReactorRegister.AddReactor(document, reactor);
			var selection = new SelectionSet([new ObjectId(7), new ObjectId(8)]);
			document.SelectionSetManager.SetSelectionSet(selection);
			// Setting the same selection again produces no second entry, as the expected log
			// shows.
			document.SelectionSetManager.SetSelectionSet(selection);
			// Clearing to the empty set is reported with a count of 0.
			document.SelectionSetManager.SetSelectionSet(SelectionSet.Empty);
		});

		Assert.Equal(["Selection 2", "Selection 0"], reactor.Log);
	}

	[Fact]
	public void Input_point_monitors_tooltips_are_combined_and_reach_the_host()
	{
		var first = new Recorder { Tooltip = "A=" };
		var silent = new Recorder();
		var second = new Recorder { Tooltip = ";B=" };
		using var host = TestAddIn.Start(p =>
		{
			var document = p.CadEnvironment.DocManager.ActiveDocument();
			// The silent monitor's text "3" is left out of the combined tooltip, because it
			// reports no tooltip.
			foreach (var monitor in new[] { first, silent, second })
				p.CadEnvironment.InputPointMonitorRegister.AddInputPointMonitor(document, monitor);
		}, "ID", "3,4");

		host.Run();

		// The point 3,4 gives X = 3, so the two texts join in registration order as A=3;B=3.
		Assert.Contains("Tooltip: A=3;B=3", host.Output.ToString());
	}

	[Fact]
	public void The_input_point_filter_changes_the_point_a_prompt_returns_or_asks_again()
	{
		// Negative X is rejected and any other point is moved 10 to the right.
		var filter = new Recorder { Filter = p => p.X < 0 ? null : new CadPoint3D(p.X + 10, p.Y, p.Z) };
		using var host = TestAddIn.Start(p =>
			p.CadEnvironment.InputPointFilterRegister.SetInputPointFilter(p.CadEnvironment.DocManager.ActiveDocument(), filter),
			"ID", "-1,0", "1,2");

		host.Run();

		var output = host.Output.ToString();
		Assert.Contains("X = 11 Y = 2 Z = 0", output);
		Assert.Contains("Tooltip: filtered ", output);
	}

	/// <summary>Writes the events of an object and of a database to one log, and keeps the objects they were handed.</summary>
	internal sealed class ObjectRecorder : IDbObjectReactor, IDatabaseReactor
	{
		public readonly List<string> Log = [];
		public readonly List<object> Objects = [];

		private string Saw(string @event, params object[] objects)
		{
			Objects.AddRange(objects);
			return @event;
		}

		public void Cancelled(CadEnvironment cadEnvironment, Objects.ICadDbObjectReadOnly dbObject) { }
		public void Copied(CadEnvironment cadEnvironment, Objects.ICadDbObjectReadOnly dbObject, Objects.ICadDbObjectReadOnly newObject) => Log.Add(Saw($"Copied to {newObject.ObjectId}", dbObject, newObject));
		public void Erased(CadEnvironment cadEnvironment, Objects.ICadDbObjectReadOnly dbObject, bool erased) => Log.Add(Saw($"Erased {erased}", dbObject));
		public void Goodbye(CadEnvironment cadEnvironment, Objects.ICadDbObjectReadOnly dbObject) => Log.Add(Saw("Goodbye", dbObject));
		public void OpenedForModify(CadEnvironment cadEnvironment, Objects.ICadDbObjectReadOnly dbObject) => Log.Add(Saw("OpenedForModify", dbObject));
		public void Modified(CadEnvironment cadEnvironment, Objects.ICadDbObjectReadOnly dbObject) => Log.Add(Saw("Modified", dbObject));
		public void SubObjModified(CadEnvironment cadEnvironment, Objects.ICadDbObjectReadOnly dbObject) { }
		public void ModifyUndone(CadEnvironment cadEnvironment, Objects.ICadDbObjectReadOnly dbObject) { }
		public void ModifiedXData(CadEnvironment cadEnvironment, Objects.ICadDbObjectReadOnly dbObject) { }
		public void Unappended(CadEnvironment cadEnvironment, Objects.ICadDbObjectReadOnly dbObject) { }
		public void Reappended(CadEnvironment cadEnvironment, Objects.ICadDbObjectReadOnly dbObject) { }
		public void ObjectClosed(CadEnvironment cadEnvironment, ObjectId id) => Log.Add("Closed");

		public void ObjectAppended(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, Objects.ICadDbObjectReadOnly dbObject) => Log.Add(Saw($"db Appended {dbObject.GetType().Name}", dbObject));
		public void ObjectUnAppended(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, Objects.ICadDbObjectReadOnly dbObject) { }
		public void ObjectReAppended(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, Objects.ICadDbObjectReadOnly dbObject) { }
		public void ObjectOpenedForModify(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, Objects.ICadDbObjectReadOnly dbObject) => Log.Add(Saw("db OpenedForModify", dbObject));
		public void ObjectModified(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, Objects.ICadDbObjectReadOnly dbObject) => Log.Add(Saw("db Modified", dbObject));
		public void ObjectErased(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, Objects.ICadDbObjectReadOnly dbObject, bool erased) => Log.Add(Saw($"db Erased {erased}", dbObject));
		public void HeaderSysVarWillChange(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, string name) => Log.Add($"db WillChange {name}");
		public void HeaderSysVarChanged(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, string name) => Log.Add($"db Changed {name}");
		public void ProxyResurrectionCompleted(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, string appName, ObjectId[] ids) { }
		public void Goodbye(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database) => Log.Add("db Goodbye");
	}

	[Fact]
	public void Object_and_database_reactors_hear_an_object_appended_opened_for_write_erased_modified_and_closed()
	{
		var reactor = new ObjectRecorder();
		// The executor is captured in setup and used after Start to run code in the CAD context.
		IDispatcherCadContextExecutor executor = null;
		using var host = TestAddIn.Start(p => executor = p.DispatcherCadContextExecutor);
		var database = host.Documents.Active.Database;

		executor.Execute(environment =>
		{
			// The Boolean result of TryProvide is discarded; db is the database of the active
			// document.
			_ = environment.CadDatabaseProvider.TryProvide(database.Id, out var db);
			environment.DatabaseReactorRegister.AddReactor(db, reactor);
			ObjectId id;
			// Disposing the entry closes the new circle, and this close comes before the object
			// reactor is attached, so it adds no Closed entry.
			using (var entry = db.NewEntry<IDbCircle>().CreateCircle(new CadPoint3D(1, 2, 0), CadVector3D.ZAxis, 3))
				id = entry.Append().ObjectId;
			_ = environment.OpenCadObjectService.TryOpen<IDbCircle>(id, OpenMode.ForRead, out var circle);
			environment.DbObjectReactorRegister.AddReactor(circle, reactor);
			circle.Close();
			// The deep clone adds a second circle, giving the database's second Appended entry and
			// the object's Copied entry with the clone's id.
			db.DeepCloneObjects([id], database.ModelSpaceId, db, false);
			db.SetLtScale(2);
			// The expected log puts the OpenedForModify pair straight before the Erased pair, and
			// the Modified pair only after Close.
			_ = environment.OpenCadObjectService.TryOpen(id, OpenMode.ForWrite, out circle);
			circle.Erase();
			circle.Close();
		}, CancellationToken.None);
		// Closing the document ends the object and then the database, giving Goodbye and then db
		// Goodbye.
		host.Execute("CLOSE");

		// The new object is open for write until the entry closes it: the database hears it modified.
		Assert.Equal(["db Appended StubCircle", "db Modified", "Closed", "db Appended StubCircle", $"Copied to {database.LastClone.Pairs.Single().Value}",
			"db WillChange LTSCALE", "db Changed LTSCALE", "OpenedForModify", "db OpenedForModify", "Erased True", "db Erased True",
			"Modified", "db Modified", "Closed", "Goodbye", "db Goodbye"], reactor.Log);
	}
}
