/*
 * Drives prompts, entity selection and jigs through a host whose command line answers from a fixed
 * list, taking answers in order. The Command reactor runs a test body from CommandWillStart, so
 * each host.Execute("CMD") runs the body inside a command. RunCommand and RunCommands start the
 * host, register that reactor and run the command. Bodies collect results into outer locals that
 * the assertions read afterwards. Add and Ids build entities in the active database and copy
 * selection sets into arrays for comparison.
 */
using Galmeria.Cad.Stub;
using Galmeria.CadInterop.Jiging;
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.Entries;
using Galmeria.CadInterop.Reactors.ApplicationReactors;
using Galmeria.CadInterop.Services;
using Xunit;

namespace Galmeria.CadInterop.Tests;

/// <summary>Jobs C1-C3: prompts, selection and jigs, answered by the command line.</summary>
public class InputTests
{
	private delegate void CommandBody(CadEnvironment cadEnvironment);

	/// <summary>Runs the body inside each command, as an add-in's command would.</summary>
	private sealed class Command(CommandBody body) : IEditorReactor
	{
		public void CommandWillStart(CadEnvironment cadEnvironment, string interName) => body(cadEnvironment);
		public void CommandEnded(CadEnvironment cadEnvironment, string interName) { }
		public void CommandCanceled(CadEnvironment cadEnvironment, string interName) { }
		public void CommandFailed(CadEnvironment cadEnvironment, string interName) { }
		public void EndDwgOpen(CadEnvironment cadEnvironment, string filename, CadDatabaseCookie database) { }
		public void DatabaseToBeDestroyed(CadEnvironment cadEnvironment, CadDatabaseCookie database) { }
		public void DatabaseConstructed(CadEnvironment cadEnvironment, CadDatabaseCookie database) { }
		public void SaveComplete(CadEnvironment cadEnvironment, CadDatabaseCookie database, string actualName, bool isAutoSave) { }
		public void BeginQuit(CadEnvironment cadEnvironment) { }
		public void InitialDwgFileOpenComplete(CadEnvironment cadEnvironment, CadDatabaseCookie database) { }
		public void BeginSave(CadEnvironment cadEnvironment, CadDatabaseCookie database, string intendedName, bool isAutoSave) { }
		public void BeginDeepClone(CadEnvironment cadEnvironment, CadDatabaseCookie databaseTo, DbIdMappingCookie idMapping) { }
		public void AbortDeepClone(CadEnvironment cadEnvironment, DbIdMappingCookie idMapping) { }
		public void EndDeepClone(CadEnvironment cadEnvironment, DbIdMappingCookie idMapping) { }
	}

	/// <summary>Starts the host, runs one command whose prompts read the given lines, and returns the output.</summary>
	private static string RunCommand(CommandBody body, params string[] answers)
	{
		// Reads the output before the using disposes the host.
		using var host = RunCommands(body, 1, answers);
		return host.Output.ToString();
	}

	/// <summary>Starts the host and runs the command the given number of times.</summary>
	private static StubCadHost RunCommands(CommandBody body, int times, params string[] answers)
	{
		var command = new Command(body);
		// Registration happens in the start callback, so the reactor is in place before the first
		// Execute.
		var host = TestAddIn.Start(p => p.CadEnvironment.EditorReactorRegistrator.Registrate(command), answers);
		for (var i = 0; i < times; i++)
			host.Execute("CMD");
		return host;
	}

	[Fact]
	public void Prompts_parse_the_answers_of_the_command_line()
	{
		var points = new List<CadPoint3D>();
		var numbers = new List<double>();
		var histories = new List<PointHistory>();
		(KeyWordStatus, string) keyWord = default;
		string text = null;
		// "1,2" gives (1,2,0). "@3,4,5" is relative to it, giving (4,6,5) and the LastPoint
		// history. "1,3" lies straight above the first point, an angle of pi/2, and "90" typed
		// alone gives pi/2 as well. "4,6" is 5 away from (1,2), since sqrt(9 + 16) = 5. "slow"
		// matches the keyword Slow and returns its listed spelling.
		var output = RunCommand(e =>
		{
			var document = e.DocManager.ActiveDocument();
			Assert.True(e.InputManager.TryGetPoint(document, "First point: ", out var first, out var firstData));
			Assert.True(e.InputManager.TryGetPoint(document, first, "Next point: ", out var next, out var nextData));
			points.AddRange([first, next]);
			histories.AddRange([firstData.PointHistory, nextData.PointHistory]);
			Assert.True(e.InputManager.TryGetAngle(first, "Angle: ", out var angle));
			Assert.True(e.InputManager.TryGetAngle("Angle: ", out var typedAngle));
			Assert.True(e.InputManager.TryGetDistance(first, "Distance: ", out var distance));
			Assert.True(e.InputManager.TryGetInt("Count: ", out var count));
			Assert.True(e.InputManager.TryGetReal("Scale: ", out var scale));
			numbers.AddRange([angle, typedAngle, distance, count, scale]);
			keyWord.Item1 = e.InputManager.TryGetKeyWord("Mode [Fast/Slow]: ", "Fast Slow", TextInputOptions.None, out keyWord.Item2);
			Assert.True(e.InputManager.TryGetText(out text));
			e.InputManager.Print("Done.");
		}, "1,2", "@3,4,5", "1,3", "90", "4,6", "7", "2.5", "slow", "some text");

		Assert.Equal(new[] { new CadPoint3D(1, 2, 0), new CadPoint3D(4, 6, 5) }, points);
		Assert.Equal(new[] { PointHistory.NotDigitizer, PointHistory.NotDigitizer | PointHistory.LastPoint }, histories);
		Assert.Equal(new[] { Math.PI / 2, Math.PI / 2, 5, 7, 2.5 }.Select(n => Math.Round(n, 9)), numbers.Select(n => Math.Round(n, 9)));
		Assert.Equal((KeyWordStatus.Keyword, "Slow"), keyWord);
		Assert.Equal("some text", text);
		Assert.Contains("First point: ", output);
		Assert.Contains("Done.", output);
	}

	[Fact]
	public void A_wrong_answer_gets_the_prompt_again_and_an_empty_or_cancelled_one_gives_no_result()
	{
		var results = new List<object>();
		// "two" is not an integer, so Count is asked twice before "2". Empty answers give false
		// for the real and None for the keyword. "Medium" is accepted as FreeInput only under
		// AllowArbitraryInput. The last answer gives Cancel.
		var output = RunCommand(e =>
		{
			// The conditional boxes count, so a failed read records null rather than 0.
			results.Add(e.InputManager.TryGetInt("Count: ", out var count) ? count : null);
			results.Add(e.InputManager.TryGetReal("Scale: ", out _));
			results.Add(e.InputManager.TryGetKeyWord("Mode [Fast/Slow]: ", "Fast Slow", TextInputOptions.None, out _));
			results.Add(e.InputManager.TryGetKeyWord("Mode [Fast/Slow]: ", "Fast Slow", TextInputOptions.AllowArbitraryInput, out var free));
			results.Add(free);
			results.Add(e.InputManager.TryGetKeyWord("Mode [Fast/Slow]: ", "Fast Slow", TextInputOptions.None, out _));
		}, "two", "2", "", "", "Medium", "\u0003");

		Assert.Equal(new object[] { 2, false, KeyWordStatus.None, KeyWordStatus.FreeInput, "Medium", KeyWordStatus.Cancel }, results);
		Assert.Equal(2, output.Split("Count: ").Length - 1);
	}

	[Fact]
	public void A_jig_drags_its_entity_with_the_answers_and_appends_it_unless_cancelled()
	{
		var samples = new List<object>();
		var results = new List<DragStatus>();
		var appended = new List<ObjectId>();
		// Run one: "5" is refused as a point (NaN sample) and "2,3" is taken. "Centre" gives a NaN
		// distance sample and "-3" gives no sample under NoNegativeResponseAccepted. "@3,4" gives
		// 5, and "2,10" lies straight above the centre, giving pi/2. Run two takes centre "1,1",
		// then the radius is cancelled and the angle also reports Cancel without a sample.
		using var host = RunCommands(e =>
		{
			using var jig = e.JigFactory.Create<IDbCircle>();
			var centre = jig.AcquirePoint(out var point, out _, e.DocManager.ActiveDocument(), new DragPrompt("Centre: "),
				JigCursorType.Crosshair, 0, (circle, p, _) => samples.Add(p));
			var radius = jig.AcquireDistance(out _, point, new DragPrompt("Radius: "), JigCursorType.RubberBand, UserInputControls.NoNegativeResponseAccepted,
				(circle, d) => samples.Add(d));
			var angle = jig.AcquireAngle(out _, point, new DragPrompt("Start angle: "), JigCursorType.RubberBand, 0,
				(circle, a) => samples.Add(a));
			results.AddRange([centre.DragStatus, radius.DragStatus, angle.DragStatus]);
			// Only a fully completed jig appends, so model space must end up holding exactly the
			// one circle of the first run.
			if (angle.DragStatus == DragStatus.Normal)
				appended.Add(jig.Append());
		}, 2, "5", "2,3", "Centre", "-3", "@3,4", "2,10", "1,1", "\u0003");

		var refused = new CadPoint3D(double.NaN, double.NaN, double.NaN);
		Assert.Equal(new object[] { refused, new CadPoint3D(2, 3, 0), double.NaN, 5.0, Math.PI / 2, new CadPoint3D(1, 1, 0) }, samples);
		Assert.Equal(new[] { DragStatus.Normal, DragStatus.Normal, DragStatus.Normal, DragStatus.Normal, DragStatus.Cancel, DragStatus.Cancel }, results);
		var database = host.Documents.Active.Database;
		var inModelSpace = database.OwnedBy(database.ModelSpaceId).ToList();
		Assert.Equal(appended, inModelSpace.Select(o => o.Id));
		Assert.Equal("Circle", inModelSpace.Single().Kind);
	}

	/// <summary>
	/// Opens the active document's database, builds the entry through create, appends it and
	/// disposes the entry.
	/// </summary>
	private static ObjectId Add<T>(CadEnvironment e, Func<CadDbEntryBase<T>, CadDbEntryBase<T>> create) where T : class, ICadDbObject
	{
		Assert.True(e.CadDatabaseProvider.TryProvide(e.DocManager.ActiveDocument().Document.Database.Id, out var database));
		using var entry = create(database.NewEntry<T>());
		return entry.Append().ObjectId;
	}

	private static ObjectId[] Ids(SelectionSet selectionSet) => selectionSet.Ids.ToList().ToArray();

	[Fact]
	public void Selection_picks_the_entities_of_model_space_by_their_extents()
	{
		var found = new List<ObjectId[]>();
		ObjectId[] all = null;
		ObjectId reference = default, nested = default;
		// "5,5.5" hits the circle's box and "20.5,0.5" hits the line nested in the block
		// reference. The multiple selection then takes the line at "1,0" and the circle inside
		// "3,3 7,7", and "" ends it. The box from 11,5 to 9,-1 only crosses the upright line at x
		// = 10.
		RunCommand(e =>
		{
			all = [
				Add<IDbLine>(e, n => n.CreateLine(new CadPoint3D(0, 0, 0), new CadPoint3D(2, 0, 0))),
				Add<IDbCircle>(e, n => n.CreateCircle(new CadPoint3D(5, 5, 0), CadVector3D.ZAxis, 1)),
				Add<IDbLine>(e, n => n.CreateLine(new CadPoint3D(10, 0, 0), new CadPoint3D(10, 10, 0))),
				Add<IDbBlockTableRecord>(e, n => n.CreateBlockTableRecord("Door")),
			];
			// A block whose line a reference places at (20, 0).
			nested = ((StubDocument)e.DocManager.ActiveDocument().Document).Database
				.Append(new StubLine().Set("Start", CadPoint3D.Zero).Set("End", new CadPoint3D(1, 1, 0)), all[3]).Id;
			reference = Add<IDbBlockReference>(e, n => n.CreateBlockReference(all[3], new CadMatrix3D([1, 0, 0, 20, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1])));
			// An ellipse's box reaches from 26,-2 to 34,2: a crossing of its right end finds it.
			var ellipse = Add<IDbEllipse>(e, n => n.CreateEllipse(new CadPoint3D(30, 0, 0), CadVector3D.ZAxis, new CadVector3D(4, 0, 0), 0.5, 0, 2 * Math.PI));
			var selection = e.DocManager.ActiveDocument().SelectionSetManager;
			Assert.True(selection.SelectOneTopLevelEntity("Pick: ", out var one));
			Assert.True(selection.SelectOneAnyLevelEntity("Pick: ", out var item));
			Assert.True(selection.SelectManyTopLevelEntities("Select: ", false, out var many));
			found.AddRange([[one], [item.Id], item.SubentityPaths.Single().ObjectIds.ToArray(), many.ToList().ToArray()]);
			Assert.True(selection.InBoxSelection("Corner: ", false, out var box));
			Assert.True(selection.InWindowSelection(new CadPoint3D(-1, -1, 0), new CadPoint3D(7, 7, 0), out var window));
			Assert.True(selection.CrossingSelection(new CadPoint3D(1, -1, 0), new CadPoint3D(4.5, 4.5, 0), out var crossing));
			CadPoint3D[] triangle = [new(-1, -1, 0), new(9.5, -1, 0), new(-1, 9.5, 0)];
			// The triangle's long side is x + y = 8.5. The circle's box corner (6,6) lies outside
			// it, so the window polygon holds only the line. Corner (4,4) lies inside, so the
			// crossing polygon also finds the circle.
			Assert.True(selection.InWindowPolygonSelection(triangle, out var windowPolygon));
			Assert.True(selection.CrossingPolygonSelection(triangle, out var crossingPolygon));
			// The first fence segment passes x of about 4.4 at y = 4, inside the circle's box
			// 4..6. The second segment runs along y = 6 across the upright line at x = 10. The
			// short line never meets the fence.
			Assert.True(selection.InFenceSelection([new(3, -1, 0), new(5, 6, 0), new(12, 6, 0)], out var fence));
			// Setting and then reading the current selection must return the fence result
			// unchanged.
			selection.SetSelectionSet(fence);
			selection.GetSelectionSet(out var current);
			found.AddRange(new[] { box, window, crossing, windowPolygon, crossingPolygon, current }.Select(Ids));
			Assert.True(selection.CrossingSelection(new CadPoint3D(33.5, 1.5, 0), new CadPoint3D(35, 3, 0), out var end));
			Assert.Equal([ellipse], Ids(end));
		}, "5,5.5", "20.5,0.5", "1,0", "3,3 7,7", "", "11,5", "9,-1");

		var (line, circle, upright) = (all[0], all[1], all[2]);
		Assert.Equal(new ObjectId[][] { [circle], [reference], [reference, nested], [line, circle], [upright], [line, circle], [line, circle], [line], [line, circle], [circle, upright] }, found);
	}

	[Fact]
	public void A_selection_that_finds_nothing_gives_the_empty_result()
	{
		var results = new List<object>();
		// Model space holds only a line near the origin. The first empty answer makes the multiple
		// selection fail, while the any-level call with its flag true succeeds with an empty set.
		// The window 5..9 holds nothing. The pick at 50,50 misses and the last answer ends it with
		// a null id.
		RunCommand(e =>
		{
			Add<IDbLine>(e, n => n.CreateLine(new CadPoint3D(0, 0, 0), new CadPoint3D(2, 0, 0)));
			var selection = e.DocManager.ActiveDocument().SelectionSetManager;
			results.Add(selection.SelectManyTopLevelEntities("Select: ", false, out _));
			results.Add(selection.SelectManyAnyLevelEntities("Select: ", true, out var allowed) && allowed.Items.IsEmpty);
			results.Add(selection.InWindowSelection(new CadPoint3D(5, 5, 0), new CadPoint3D(9, 9, 0), out var window) || !window.Items.IsEmpty);
			results.Add(selection.SelectOneTopLevelEntity("Pick: ", out var one) || !one.IsNull);
		}, "", "", "50,50", "\u0003");

		Assert.Equal(new object[] { false, true, false, false }, results);
	}
}
