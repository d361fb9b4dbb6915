/*
 * Drives a stub CAD host through an add-in to check custom entities and objects, osnap modes,
 * context menus, palettes and MText. Start registers the Rect class while the add-in initializes
 * and returns the dispatcher executor. Add-in work then runs through that executor, and host-side
 * work runs through OnHost or host.Dispatcher. Command-line input is the list of lines given to
 * Start, which host.Run or host.Execute consumes. Rect, Note, Grip, CenterMode and the reactors
 * record which hooks the host called, so each test compares those records and the host output with
 * values worked out from the typed points.
 */
using Galmeria.Cad.Stub;
using Galmeria.CadInterop.CadPalettes;
using Galmeria.CadInterop.Context;
using Galmeria.CadInterop.CustomGrip;
using Galmeria.CadInterop.CustomOsnapMode;
using Galmeria.CadInterop.EditorContextMenu;
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.MText;
using Galmeria.CadInterop.Reactors.ObjectReactors;
using Xunit;

namespace Galmeria.CadInterop.Tests;

/// <summary>Jobs E1-E5: custom entities and objects, osnap modes, context menus, palettes, MText.</summary>
public class CustomObjectTests
{
	/// <summary>An add-in's entity: a rectangle that labels itself with its size, measured as MText.</summary>
	public sealed class Rect(ICadContext context) : CadDbEntityBase(context)
	{
		/// <summary>
		/// Corners in world coordinates; grips, extents, the label and the filer all read them, and
		/// SubTransformBy rewrites both.
		/// </summary>
		public CadPoint3D Min, Max;
		/// <summary>
		/// Starts true, so the first regen asks for the graphic parts and builds the label;
		/// InvalidateGraphicParts clears it and SubTransformBy sets it again.
		/// </summary>
		public bool Dirty = true;
		/// <summary>
		/// MText cookie made by InvalidateGraphicParts; the MText test expects it to be released
		/// once the entity's document closes.
		/// </summary>
		public MTextCookie Label;
		/// <summary>
		/// Hook names in call order; tests compare the whole list, so any extra logging breaks
		/// them.
		/// </summary>
		public readonly List<string> Calls = [];
		/// <summary>
		/// When set, its result replaces the four corner grips; the exception test makes it throw
		/// so the hook fails.
		/// </summary>
		public Func<CadPoint3D[]> Grips;
		public ICustomGripData[] CustomGrips = [];

		protected override bool DoNeedInvalidateGraphicParts() => Dirty;
		protected override void InvalidateGraphicParts(GraphicController graphicController)
		{
			// Label text is width x height: for corners (0,1) and (2,3) it reads "2 x 2", made at
			// text height 2.
			Label = graphicController.MTextCreator.TryCreate(new MTextData($"{Max.X - Min.X} x {Max.Y - Min.Y}", new ObjectId(1)) { TextHeight = 2 });
			Dirty = false;
		}
		protected override DrawableAttributes SubSetAttributes() => DrawableAttributes.DrawableIsAnEntity;
		protected override bool SubWorldDraw(IGiWorldDraw giWorldDraw, GraphicController graphicController) => false;
		protected override void SubSetSelectionMarkersToWorld(IGsMarkerController gsMarkerController) { }
		protected override void SubViewportDraw(IGiViewportDraw giViewportDraw, ViewProps viewProps, GraphicController graphicController)
			=> Calls.Add("viewport");
		protected override void SubSetSelectionMarkersToViewport(IGsMarkerController gsMarkerController) { }
		/// <summary>
		/// Reads four doubles in the order DwgOutFields writes them, Min.X, Min.Y, Max.X, Max.Y; Z
		/// is never filed, so read corners always have Z 0.
		/// </summary>
		protected override void DwgInFields(IDbFiler filer)
		{
			Calls.Add("in");
			(Min, Max) = (new(filer.ReadDouble(), filer.ReadDouble(), 0), new(filer.ReadDouble(), filer.ReadDouble(), 0));
		}
		protected override void DwgOutFields(IDbFiler filer)
		{
			Calls.Add("out");
			// The write order must match the read order in DwgInFields, or the corners come back
			// swapped.
			foreach (var value in new[] { Min.X, Min.Y, Max.X, Max.Y })
				filer.WriteDouble(value);
		}
		/// <summary>
		/// The DXF hooks only log, so a Rect read from DXF keeps default corners and its Calls list
		/// holds just "dxf in".
		/// </summary>
		protected override void DxfInFields(IDbFiler filer) => Calls.Add("dxf in");
		protected override void DxfOutFields(IDbFiler filer) => Calls.Add("dxf out");
		protected override void SubErase(bool erasing) => Calls.Add("erase");
		/// <summary>
		/// Always allows erasing, unlike Note, which allows it only with empty text.
		/// </summary>
		protected override bool PreErase(bool erasing) => true;
		/// <summary>
		/// Copies only the corners; Calls, Label and Grips of the target stay its own.
		/// </summary>
		public override void CopyFrom(ICadDbObject obj) => (Min, Max) = (((Rect)obj).Min, ((Rect)obj).Max);
		protected override void SubTransformBy(CadMatrix3D m)
		{
			// Applies the top three rows of m as an affine map, with column 3 as the translation:
			// with m[0,3]=10, m[1,3]=5 and identity otherwise, (0,1,0) becomes (10,6,0).
			CadPoint3D At(CadPoint3D p) => new(m[0, 0] * p.X + m[0, 1] * p.Y + m[0, 2] * p.Z + m[0, 3],
				m[1, 0] * p.X + m[1, 1] * p.Y + m[1, 2] * p.Z + m[1, 3], m[2, 0] * p.X + m[2, 1] * p.Y + m[2, 2] * p.Z + m[2, 3]);
			(Min, Max, Dirty) = (At(Min), At(Max), true);
		}
		/// <summary>
		/// Default grips go round the corners from Min: for (0,1)-(2,3) they are (0,1), (2,1),
		/// (2,3), (0,3), the 4 grips the host reports.
		/// </summary>
		protected override CadPoint3D[] SubGetGripPoints(GraphicController graphicController)
			=> Grips?.Invoke() ?? [Min, new(Max.X, Min.Y, 0), Max, new(Min.X, Max.Y, 0)];
		protected override ICustomGripData[] SubGetCustomGripPoints(GraphicController graphicController, double viewUnitSize, int gripSize, CadVector3D viewDirection, int bitFlags) => CustomGrips;
		protected override void SubMoveGripPointsAt(GraphicController graphicController, ICustomGripData[] gripAppData, CadVector3D offset, int bitFlags) { }
		protected override void SubMoveGripPointsAt(int[] indices, CadVector3D offset) { }
		protected override DbExtents SubGetGeomExtents(GraphicController graphicController) => new(Min, Max);
		/// <summary>
		/// The entity's own osnap points answer only the Center mode; the custom mode test snaps
		/// through CenterMode instead.
		/// </summary>
		protected override CadPoint3D[] SubGetOsnapPoints(GraphicController graphicController, OsnapMode osnapMode, GsMarker gsSelectionMark, CadPoint3D pickPoint, CadPoint3D lastPoint, CadMatrix3D viewXform)
			=> osnapMode == OsnapMode.Center ? [Center] : [];
		/// <summary>
		/// Midpoint of the corners: (0,0)-(4,2) gives (2,1).
		/// </summary>
		public CadPoint3D Center => new((Min.X + Max.X) / 2, (Min.Y + Max.Y) / 2, 0);
		protected override bool SubGetDynamicUCSPE(out GetDynamicUCSPEResult dynamicUCSPEResult, CadPlane viewPlane)
		{
			dynamicUCSPEResult = default;
			return false;
		}
		protected override FullSubentityPath[] SubGetSubentityPathsAtGsMarker(SubentityType type, GsMarker gsMark, CadPoint3D pickPoint, CadMatrix3D xform) => [];
		protected override GsMarker[] SubGetGsMarkersAtSubentityPath(FullSubentityPath fullSubentityPath) => [];
		protected override void SubTransformSubentityPathsBy(FullSubentityPath[] fullSubentityPaths, CadMatrix3D xform) { }
		protected override DbExtents SubGetSubentityPathGeomExtents(FullSubentityPath fullSubentityPath) => null;
		/// <summary>
		/// Logs the status by name, so a MOVE adds "DragStart" and then "DragEnd".
		/// </summary>
		protected override void DragStatus(GraphicController graphicController, EntityDragStatus entityDragStatus) => Calls.Add(entityDragStatus.ToString());
		protected override void OnSetLayer(string layerName, bool doSubEntities, bool allowHiddenLayer) { }
	}

	/// <summary>A custom grip that notes which of its draws the host called.</summary>
	private sealed class Grip(bool viewportSpecific) : ICustomGripData
	{
		/// <summary>
		/// Which draw the host called: "viewport" from GripViewportDraw, "world" from
		/// GripWorldDraw; the E1 test expects the viewport-specific grip to get the viewport draw.
		/// </summary>
		public string Drawn;
		public bool IsViewportSpecificGraphics => viewportSpecific;
		public CadPoint3D GripPoint => default;
		public void GripWorldDraw(IGiWorldDraw giWorldDraw, ObjectId entityId, GripDrawType drawType, CadPoint3D? cursorPoint, double gripSize) => Drawn = "world";
		public void GripViewportDraw(IGiViewportDraw giViewportDraw, ObjectId entityId, GripDrawType drawType, CadPoint3D? cursorPoint, double gripSize) => Drawn = "viewport";
	}

	/// <summary>An add-in's non-graphic object.</summary>
	public sealed class Note(ICadContext context) : CadDbObjectBase(context)
	{
		public string Text = "";
		protected override void DwgInFields(IDbFiler filer) => Text = filer.ReadString();
		protected override void DwgOutFields(IDbFiler filer) => filer.WriteString(Text);
		/// <summary>
		/// A DXF round trip adds a word each way: "north\twall" is written as "north\twall out" and
		/// read back as "north\twall out in".
		/// </summary>
		protected override void DxfInFields(IDbFiler filer) => Text = $"{filer.ReadString()} in";
		protected override void DxfOutFields(IDbFiler filer) => filer.WriteString($"{Text} out");
		protected override void SubErase(bool erasing) { }
		/// <summary>
		/// Erasing is allowed only while Text is empty, so a note holding "keep me" refuses and
		/// stays unerased.
		/// </summary>
		protected override bool PreErase(bool erasing) => Text.Length == 0;
		protected override void CopyFrom(ICadDbObject obj) => Text = ((Note)obj).Text;
	}

	/// <summary>
	/// Abstract, so the host cannot make it; registering it is expected to throw
	/// ArgumentNullException.
	/// </summary>
	public abstract class Unmakeable(ICadContext context) : CadDbObjectBase(context);

	/// <summary>
	/// A context the host did not make; constructing a Rect with it is expected to throw
	/// ArgumentException.
	/// </summary>
	private sealed class ForeignContext : ICadContext;

	/// <summary>
	/// Records each object as it is read, together with its ObjectId at that moment, so the id
	/// during reading can be compared with the id afterwards.
	/// </summary>
	private sealed class Deserialized : IDbObjectDeserializationReactor
	{
		public readonly List<object> Objects = [];
		public readonly List<ObjectId> Ids = [];
		public void ObjectDeserialized(CadEnvironment cadEnvironment, CadDbObjectBase cadDbObjectBase)
		{
			Objects.Add(cadDbObjectBase);
			Ids.Add(cadDbObjectBase.ObjectId);
		}
		public void ObjectDeserialized(CadEnvironment cadEnvironment, CadDbEntityBase cadDbEntityBase)
		{
			Objects.Add(cadDbEntityBase);
			Ids.Add(cadDbEntityBase.ObjectId);
		}
	}

	/// <summary>
	/// Starts the host with the Rect class registered by the add-in, its command line reading the
	/// lines; later add-in work runs through its executor.
	/// </summary>
	private static StubCadHost Start(out CadObjectDescriptor rect, out IDispatcherCadContextExecutor executor, InitHook more = null, params string[] lines)
	{
		// Filled inside the init callback, which runs during TestAddIn.Start; they are copied to
		// the out parameters afterwards because a lambda cannot assign out parameters.
		CadObjectDescriptor descriptor = null;
		IDispatcherCadContextExecutor dispatcher = null;
		var host = TestAddIn.Start(p =>
		{
			// The descriptor returned here is what menus and osnap modes are later attached to.
			descriptor = p.CadEnvironment.CadDbObjectInheritorRegister.AddCadDbEntityInheritor(typeof(Rect));
			dispatcher = p.DispatcherCadContextExecutor;
			// Runs after Rect is registered, so a test can add more classes, reactors or handlers
			// in the same init.
			more?.Invoke(p);
		}, lines);
		(rect, executor) = (descriptor, dispatcher);
		return host;
	}

	/// <summary>Appends a new Rect to the model space of the active drawing, through an entry as an add-in does.</summary>
	private static Rect AddRect(StubCadHost host, IDispatcherCadContextExecutor executor, CadPoint3D min, CadPoint3D max)
	{
		Rect rect = null;
		executor.Execute(e =>
		{
			Assert.True(e.CadDatabaseProvider.TryProvide(host.Documents.Active.Database.Id, out var database));
			// Append hands back the add-in's own Rect instance; the entry is disposed when the
			// lambda ends.
			using var entry = database.NewEntry<Rect>().CreateEntity();
			rect = entry.Append();
		}, CancellationToken.None);
		(rect.Min, rect.Max) = (min, max);
		return rect;
	}

	/// <summary>
	/// Makes ids the active document's selection set; with it set, MENU in the menu test skips its
	/// pick prompt and reads the choice straight away.
	/// </summary>
	private static void SetPickfirst(IDispatcherCadContextExecutor executor, params ObjectId[] ids)
		=> executor.Execute(e => e.DocManager.ActiveDocument().SelectionSetManager.SetSelectionSet(new SelectionSet(ids.ToList())), CancellationToken.None);

	/// <summary>
	/// Runs work on the host's dispatcher and hands back its result, for host-side creation outside
	/// the add-in executor.
	/// </summary>
	private static T OnHost<T>(StubCadHost host, Func<T> work)
	{
		T result = default;
		host.Dispatcher.Execute(() => result = work());
		return result;
	}

	/// <summary>E1: REGEN, MOVE and COPY typed at the host's command line call the entity's hooks.</summary>
	[Fact]
	public void A_registered_entity_is_created_by_the_host_which_calls_its_hooks()
	{
		CadObjectDescriptor note = null;
		// Unique temp name so runs don't collide; the finally deletes it even when Run throws.
		var file = Path.Combine(Path.GetTempPath(), $"rect-{Guid.NewGuid():N}.dwg");
		// Script: two REGENs; MOVE selects with "0,0 10,5", the empty line ends selection, base
		// 0,0 to 10,5 moves (0,1)-(2,3) to (10,6)-(12,8); COPY picks at 11,7 inside the moved
		// rect, base 0,0 to @0,10 gives a copy at (10,16)-(12,18); SAVE, then QUIT ends Run.
		using var host = Start(out var descriptor, out var executor,
			p => note = p.CadEnvironment.CadDbObjectInheritorRegister.AddCadDbObjectInheritor(typeof(Note)),
			"REGEN", "REGEN", "MOVE", "0,0 10,5", "", "0,0", "10,5", "COPY", "11,7", "", "0,0", "@0,10", $"SAVE {file}", "QUIT");
		// Each registered class gets its own descriptor.
		Assert.NotSame(descriptor, note);
		var rect = AddRect(host, executor, new CadPoint3D(0, 1, 0), new CadPoint3D(2, 3, 0));
		// One viewport-specific grip and one not, so both grip draw paths are used.
		rect.CustomGrips = [new Grip(true), new Grip(false)];
		SetPickfirst(executor, rect.ObjectId);

		try
		{
			host.Run();
		}
		finally
		{
			File.Delete(file);
		}

		var output = host.Output.ToString()!;
		// Only the grip lines are kept, from their last ": " on. The first REGEN reports "regen
		// wanted" because Dirty starts true; the second does not, since InvalidateGraphicParts
		// cleared it.
		Assert.Equal([": regen wanted, world and viewport draw, 4 grip(s), 2 custom grip(s)", ": world and viewport draw, 4 grip(s), 2 custom grip(s)"],
			output.Split('\n').Where(l => l.Contains("grip(s)")).Select(l => l[l.LastIndexOf(": ", StringComparison.Ordinal)..].Trim()));
		Assert.Equal(["viewport", "world"], rect.CustomGrips.Select(g => ((Grip)g).Drawn));
		Assert.NotNull(rect.Label);
		// Two viewport draws from the two REGENs, drag start and end from MOVE, and "out" from
		// SAVE; COPY adds nothing to the original's log.
		Assert.Equal(["viewport", "viewport", "DragStart", "DragEnd", "out"], rect.Calls);
		Assert.Equal((new CadPoint3D(10, 6, 0), new CadPoint3D(12, 8, 0)), (rect.Min, rect.Max));
		var database = host.Documents.Active.Database;
		// The copy is the only custom entity in model space other than rect.
		var copy = (Rect)Assert.Single(database.CustomEntities(database.OwnedBy(database.ModelSpaceId).Select(o => o.Id)), e => e != rect);
		Assert.Equal((new CadPoint3D(10, 16, 0), new CadPoint3D(12, 18, 0)), (copy.Min, copy.Max));
		Assert.DoesNotContain("Error", output);
		executor.Execute(e =>
		{
			Assert.True(e.CadDatabaseProvider.TryProvide(database.Id, out var cookie));
			// Wblock of rect alone with base zero gives a database whose model space holds one
			// Rect with the same corners.
			var written = (StubDatabase)cookie.Wblock([rect.ObjectId], CadPoint3D.Zero).Database;
			var block = (Rect)Assert.Single(written.CustomEntities(written.OwnedBy(written.ModelSpaceId).Select(o => o.Id)));
			Assert.Equal((rect.Min, rect.Max), (block.Min, block.Max));
		}, CancellationToken.None);

		// SubErase logs "erase", which the next asserts check.
		rect.Erase();
		Assert.True(rect.IsErased());
		Assert.Contains("erase", rect.Calls);

		// The note is made on the host dispatcher; with non-empty Text its PreErase refuses, so
		// Erase leaves it unerased.
		var kept = OnHost(host, () => host.CustomObjects.CreateObject<Note>());
		kept.Text = "keep me";
		kept.Erase();
		Assert.False(kept.IsErased());
		host.Dispatcher.Execute(() => host.CustomObjects.Destroy(rect));
	}

	/// <summary>E1 with D1: opened by id, moved, copied and closed, a custom entity's reactors are handed its own instance.</summary>
	[Fact]
	public void The_reactors_of_a_custom_entity_are_handed_the_add_ins_instance()
	{
		// One recorder serves as both the object reactor and the database reactor; in the expected
		// log, the database reactor's entries are the ones starting with "db".
		var reactor = new ReactorTests.ObjectRecorder();
		// MOVE selects with "0,0 5,5" around (0,0)-(2,2) and moves it by 1,0; COPY selects the
		// same way and copies by 0,3; CLOSE closes the document.
		using var host = Start(out _, out var executor, null, "MOVE", "0,0 5,5", "", "0,0", "1,0", "COPY", "0,0 5,5", "", "0,0", "0,3", "CLOSE");
		var database = host.Documents.Active.Database;
		// Attached before AddRect so the database reactor hears the append.
		executor.Execute(e => e.DatabaseReactorRegister.AddReactor(e.CadDatabaseProvider.TryProvide(database.Id, out var db) ? db : null, reactor), CancellationToken.None);
		var rect = AddRect(host, executor, new CadPoint3D(0, 0, 0), new CadPoint3D(2, 2, 0));
		executor.Execute(e =>
		{
			// Opened for write before the object reactor exists, so only the database reactor
			// hears this OpenedForModify; the Close then gives the first Modified, db Modified and
			// Closed.
			Assert.True(e.OpenCadObjectService.TryOpen<Rect>(rect.ObjectId, OpenMode.ForWrite, out var opened));
			e.DbObjectReactorRegister.AddReactor(opened, reactor);
			opened.Close();
		}, CancellationToken.None);
		host.Run();

		// Groups: append; the setup open and close; MOVE; COPY appending a clone and reporting its
		// id from LastClone.Pairs, with the clone's change heard only by the database reactor;
		// CLOSE giving Goodbye.
		Assert.Equal(["db Appended Rect", "db OpenedForModify", "Modified", "db Modified", "Closed",
			"OpenedForModify", "db OpenedForModify", "Modified", "db Modified", "Closed",
			"db Appended Rect", $"Copied to {database.LastClone.Pairs[rect.ObjectId]}", "db OpenedForModify", "db Modified", "Goodbye", "db Goodbye"], reactor.Log);
		Assert.All(reactor.Objects, o => Assert.IsType<Rect>(o));
	}

	/// <summary>
	/// E1 filing and D7: saved through the entity's own DwgOutFields (DxfOutFields to a .dxf), opened back
	/// through its DwgInFields (DxfInFields), with its id while it is read.
	/// </summary>
	[Fact]
	public void Custom_objects_made_through_entries_keep_their_fields_when_the_drawing_is_saved_and_opened()
	{
		var reactor = new Deserialized();
		var file = Path.Combine(Path.GetTempPath(), $"rect-{Guid.NewGuid():N}.dwg");
		// Same name with a .dxf extension, so SAVE and OPEN of this path go through the DXF hooks.
		var dxf = Path.ChangeExtension(file, "dxf");
		using var host = Start(out _, out var executor, p =>
		{
			p.CadEnvironment.CadDbObjectInheritorRegister.AddCadDbObjectInheritor(typeof(Note));
			p.CadEnvironment.DbObjectDeserializationReactorManager.AddDeserializationReactor(reactor);
		});
		// Assigned after Start, so the reactor is removed when the add-in uninitializes.
		TestAddIn.OnUninit = p => p.CadEnvironment.DbObjectDeserializationReactorManager.RemoveDeserializationReactor(reactor);
		executor.Execute(e =>
		{
			Assert.True(e.CadDatabaseProvider.TryProvide(host.Documents.Active.Database.Id, out var database));
			// Separate using blocks dispose each entry before the next is made.
			using (var entry = database.NewEntry<Rect>().CreateEntity())
			{
				var made = entry.Append();
				(made.Min, made.Max) = (new CadPoint3D(1, 2, 0), new CadPoint3D(5, 4, 0));
			}
			using (var entry = database.NewEntry<Note>().CreateObject())
				entry.Append().Text = "north\twall";
		}, CancellationToken.None);
		try
		{
			// Saved as DWG and DXF, then opened DXF first, so the reactor's first objects come
			// from DXF and its last from DWG.
			host.Execute($"SAVE {file}");
			host.Execute($"SAVE {dxf}");
			host.Execute($"OPEN {dxf}");
			host.Execute($"OPEN {file}");
		}
		finally
		{
			File.Delete(file);
			File.Delete(dxf);
		}

		// Each open reads one Rect and one Note, four objects in all.
		Assert.Equal(4, reactor.Objects.Count);
		// The Rect read from DXF is a fresh instance whose only hook was DxfInFields.
		Assert.Equal(["dxf in"], reactor.Objects.OfType<Rect>().First().Calls);
		Assert.Equal("north\twall out in", reactor.Objects.OfType<Note>().First().Text);
		// The id seen while reading equals the id afterwards, and none was null.
		Assert.Equal(reactor.Objects.Select(o => ((ICadDbObjectReadOnly)o).ObjectId), reactor.Ids);
		Assert.DoesNotContain(reactor.Ids, id => id.IsNull);
		// The last Rect comes from the DWG open and carries the saved corners.
		var rect = reactor.Objects.OfType<Rect>().Last();
		Assert.Equal((new CadPoint3D(1, 2, 0), new CadPoint3D(5, 4, 0)), (rect.Min, rect.Max));
		Assert.Equal("north\twall", reactor.Objects.OfType<Note>().Last().Text);
		executor.Execute(e =>
		{
			Assert.True(e.OpenCadObjectService.TryOpen<Rect>(rect.ObjectId, OpenMode.ForRead, out var opened));
			// Opening by id returns the very instance the reactor was handed.
			Assert.Same(rect, opened);
			Assert.Equal(host.Documents.Active.Database.ModelSpaceId, opened.OwnerId());
			opened.Close();
		}, CancellationToken.None);
	}

	[Fact]
	public void A_class_the_host_cannot_make_is_refused_and_a_foreign_context_is_rejected()
	{
		// Caught inside init so the host still starts and the exception can be checked afterwards.
		Exception refused = null;
		using var host = TestAddIn.Start(p =>
		{
			try
			{
				p.CadEnvironment.CadDbObjectInheritorRegister.AddCadDbObjectInheritor(typeof(Unmakeable));
			}
			catch (Exception e)
			{
				refused = e;
			}
		});

		Assert.IsType<ArgumentNullException>(refused);
		Assert.Throws<ArgumentException>(() => new Rect(new ForeignContext()));
	}

	[Fact]
	public void An_exception_in_a_hook_reaches_UnhandledException_and_a_handled_one_gives_the_fallback()
	{
		var seen = new List<Exception>();
		// The handler marks the exception handled, which is what the test expects to turn the
		// failing hook into its fallback: an empty grip list.
		CadUnhandledExceptionEventHandler handler = (_, e) =>
		{
			seen.Add((Exception)e.ExceptionObject);
			e.IsHandled = true;
		};
		using var host = Start(out _, out _, p => p.CadEnvironment.UnhandledException += handler);
		try
		{
			var rect = OnHost(host, () => host.CustomObjects.CreateEntity<Rect>());
			// SubGetGripPoints now throws from inside the hook.
			rect.Grips = () => throw new InvalidOperationException("no grips");

			Assert.Empty(rect.GetGripPoints());
			Assert.Equal("no grips", Assert.Single(seen).Message);
		}
		finally
		{
			CadApplication.UnhandledException -= handler;
		}
	}

	[Fact]
	public void MText_is_measured_from_its_text_and_released_with_the_entity()
	{
		using var host = Start(out _, out var executor);
		// Builds MText of the given text at height 2, with an optional wrap width, and returns its
		// width, height and bounding points.
		var measure = (string text, double? width) =>
		{
			var cookie = host.CustomObjects.MTextCreator.TryCreate(new MTextData(text, new ObjectId(1)) { TextHeight = 2, Width = width });
			return (cookie.ActualWidth(), cookie.ActualHeight(), cookie.GetBoundingPoints());
		};
		var (oneWidth, oneHeight, box) = measure("ab", null);
		var (twoWidth, _, _) = measure("abcd", null);
		// A width just above that of "ab" wraps "ab cd" into two lines, each as wide as "ab", so
		// the width stays oneWidth and the height grows.
		var (wrappedWidth, wrappedHeight, _) = measure("ab cd", oneWidth + 0.1);

		// Twice the characters give twice the width, compared to 9 decimal places.
		Assert.Equal(2 * oneWidth, twoWidth, 9);
		Assert.Equal(oneWidth, wrappedWidth, 9);
		Assert.True(wrappedHeight > oneHeight);
		// box[0] and box[1] span the top edge, and box[0] down to box[2] spans the height.
		Assert.Equal(oneWidth, box[1].X - box[0].X, 9);
		Assert.Equal(oneHeight, box[0].Y - box[2].Y, 9);
		// Empty text makes no MText, so the creator gives null.
		Assert.Null(host.CustomObjects.MTextCreator.TryCreate(new MTextData("", new ObjectId(1))));

		// Closing the document destroys the entities of its database.
		Rect rect = null;
		executor.Execute(e =>
		{
			Assert.True(e.CadDatabaseProvider.TryProvide(host.Documents.Active.Database.Id, out var database));
			using var entry = database.NewEntry<Rect>().CreateEntity();
			rect = entry.Append();
		}, CancellationToken.None);
		// The grip query on a dirty entity is what builds Label here; without it Label stays null.
		rect.GetGripPoints();
		host.Execute("CLOSE");
		// CLOSE destroys the entity and releases its label, so measuring it throws
		// ObjectDisposedException.
		Assert.Throws<ObjectDisposedException>(() => rect.Label.ActualWidth());
	}

	private sealed class RectMenu : IEditorUIContextMenu
	{
		public readonly List<uint> Chosen = [];
		public IContextMenu GetContextMenu(CadEnvironment cadEnvironment, ObjectId[] objIds)
		{
			// A new menu on every request: item 1 "Flip", and a popup "More" holding item 2
			// "Grow".
			var menu = cadEnvironment.ContextMenuFactory.Create();
			menu.AppendMenuItem(1, "Flip");
			menu.AppendPopupMenuItem("More").AppendMenuItem(2, "Grow");
			return menu;
		}
		public IContextMenu GetContextMenu(CadEnvironment cadEnvironment, ObjectId[] objIds, FullSubentityPath[][] fullSubentPaths)
			=> GetContextMenu(cadEnvironment, objIds);
		public void OnCommand(CadEnvironment cadEnvironment, uint cmdIndex) => Chosen.Add(cmdIndex);
	}

	[Fact]
	public void A_context_menu_attached_to_a_class_is_shown_on_a_right_click_and_runs_the_chosen_item()
	{
		var menu = new RectMenu();
		MenuDescriptor attached = null;
		// The first MENU reads the pick 1,1 inside (0,0)-(4,2), an empty line to end selection,
		// then "Grow"; the second MENU, with pickfirst set, reads "Nope" as its choice.
		using var host = Start(out var rect, out var executor, null, "1,1", "", "Grow", "Nope");
		executor.Execute(e => attached = e.EditorUIContextMenuManager.AddMenu(rect, menu), CancellationToken.None);
		var entity = AddRect(host, executor, new CadPoint3D(0, 0, 0), new CadPoint3D(4, 2, 0));

		host.Execute("MENU");
		Assert.Contains("Flip\nMore >\n  Grow\n", host.Output.ToString());
		Assert.Equal([2u], menu.Chosen);
		SetPickfirst(executor, entity.ObjectId);
		host.Execute("MENU");
		// An unknown item name chooses nothing.
		Assert.Equal([2u], menu.Chosen);
		Assert.Contains("No such item.", host.Output.ToString());

		executor.Execute(e => e.EditorUIContextMenuManager.RemoveMenu(attached), CancellationToken.None);
		host.Execute("MENU");
		// With the menu removed, Rect has no menu.
		Assert.EndsWith("No menu.\n", host.Output.ToString());
	}

	[Fact]
	public void A_palette_set_is_created_by_name_through_the_host()
	{
		ICadPaletteSet set = null;
		var parameters = new CadPaletteSetParameters();
		// Created during add-in init; the host files the set under its name.
		using var host = TestAddIn.Start(p => set = p.CadEnvironment.CadPaletteManager.CreatePaletteSet("Tools", parameters));

		Assert.Same(host.Palettes.Sets["Tools"], set);
		Assert.Same(parameters, host.Palettes.Sets["Tools"].Parameters);
	}

	private sealed class CenterMode : ICustomOsnapMode, ICustomOsnapInfo, IGlyph
	{
		/// <summary>
		/// Last point passed to SetLocation; null until a snap has been shown.
		/// </summary>
		public CadPoint3D? Glyph;
		public string Name => "RCEN";
		public string Tooltip => "Rect centre";
		public ICustomOsnapInfo CustomOsnapInfo => this;
		IGlyph ICustomOsnapMode.Glyph => this;
		public CadPoint3D[] GetOsnapPoints(CadEnvironment cadEnvironment, CadDbEntityBase pickedObject, GsMarker gsSelectionMark, CadPoint3D pickPoint, CadPoint3D lastPoint, CadMatrix3D viewXform)
			=> [((Rect)pickedObject).Center, ((Rect)pickedObject).Max];
		public void SetLocation(CadEnvironment cadEnvironment, CadPoint3D point) => Glyph = point;
		public void SubViewportDraw(CadEnvironment cadEnvironment, IGiViewportDraw viewportDraw) { }
	}

	/// <summary>E2: a point typed at the host's ID snaps to the nearest point of the active modes of the entities near it.</summary>
	[Fact]
	public void A_custom_osnap_mode_of_a_class_snaps_only_while_it_is_on()
	{
		var mode = new CenterMode();
		// Inputs in order: three IDs, the add-in's point prompt, and one more ID after
		// deactivation.
		using var host = Start(out var rect, out var executor, null, "1.5,1", "4.5,2.5", "9,9", "2.5,1.5", "1.5,1");
		executor.Execute(e =>
		{
			e.CustomOsnapManager.AddCustomOsnapMode(rect, mode);
			e.CustomOsnapActivator.ActivateOsnapMode("RCEN");
		}, CancellationToken.None);
		AddRect(host, executor, new CadPoint3D(0, 0, 0), new CadPoint3D(4, 2, 0));
		// Runs ID and returns the last non-empty output line.
		string Id()
		{
			host.Execute("ID");
			return host.Output.ToString()!.Split('\n', StringSplitOptions.RemoveEmptyEntries)[^1];
		}

		// For 1.5,1, the center (2,1) is 0.5 away and (4,2) about 2.69, so it snaps to the center.
		Assert.Equal("X = 2 Y = 1 Z = 0", Id());
		Assert.Contains("Tooltip: Rect centre", host.Output.ToString());
		Assert.Equal(new CadPoint3D(2, 1, 0), mode.Glyph);
		// For 4.5,2.5, (4,2) is about 0.71 away and (2,1) about 2.92, so it snaps to the corner.
		Assert.Equal("X = 4 Y = 2 Z = 0", Id());
		// 9,9 lies far from the entity, so the point stays as typed.
		Assert.Equal("X = 9 Y = 9 Z = 0", Id());
		// An add-in's prompt hears the snap in its monitor data.
		var snapped = default(CadPoint3D);
		executor.Execute(e =>
		{
			// The prompt reads 2.5,1.5, which is about 0.71 from (2,1) and 1.58 from (4,2), so the
			// monitor data reports (2,1).
			Assert.True(e.InputManager.TryGetPoint(e.DocManager.ActiveDocument(), "Point: ", out _, out var data));
			Assert.True(data.TryGetOsnappedPointIfSnaped(out snapped));
		}, CancellationToken.None);
		Assert.Equal(new CadPoint3D(2, 1, 0), snapped);

		executor.Execute(e => e.CustomOsnapActivator.DeactivateOsnapMode("RCEN"), CancellationToken.None);
		// With the mode off, the same point no longer snaps.
		Assert.Equal("X = 1.5 Y = 1 Z = 0", Id());
		executor.Execute(e => e.CustomOsnapManager.RemoveCustomOsnapMode(mode), CancellationToken.None);
		// Removing the mode also removes it from the active list.
		Assert.Empty(host.Osnaps.Active);
	}
}
