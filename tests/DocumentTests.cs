/*
 * Checks the library's document, database and object services against the stub host. An add-in
 * captures the dispatcher executor at start, Run sends each check through it, and host.Execute
 * types commands at the host's command line between those calls. Helpers make entities through
 * primitives-factory entries, disposing each entry once its object is appended. They read back an
 * object's fields by opening it for read and closing it before copying the stub's field map. Every
 * test writes only files that share the _file base name in the temp folder, so Dispose can delete
 * them all.
 */
using Galmeria.Cad.Stub;
using Galmeria.CadInterop.Context;
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.Dimensions;
using Galmeria.CadInterop.Objects.Primitives.Entries;
using Galmeria.CadInterop.Objects.Primitives.Hatch;
using Galmeria.CadInterop.Objects.Primitives.MText;
using Galmeria.CadInterop.Objects.Primitives.PlotSettings;
using Xunit;

namespace Galmeria.CadInterop.Tests;

/// <summary>Jobs B1-B7: documents, databases, their objects and the primitives factory.</summary>
public class DocumentTests : IDisposable
{
	/// <summary>
	/// xUnit builds one instance per test, so each test gets its own file name.
	/// </summary>
	private readonly string _file = Path.Combine(Path.GetTempPath(), $"jb-{Guid.NewGuid():N}.dwg");
	private IDispatcherCadContextExecutor _executor;

	public void Dispose()
	{
		// The base name plus "*" also catches the ".new.dwg" and ".junk.dwg" files built from
		// _file.
		foreach (var file in Directory.GetFiles(Path.GetTempPath(), Path.GetFileNameWithoutExtension(_file) + "*"))
			File.Delete(file);
	}

	/// <summary>
	/// Run needs Start first, since _executor is set only inside the init callback.
	/// </summary>
	private StubCadHost Start(params string[] lines) => TestAddIn.Start(p => _executor = p.DispatcherCadContextExecutor, lines);

	private void Run(CadEnvironmentAction action) => _executor.Execute(action, CancellationToken.None);

	/// <summary>
	/// Throws when the provider does not know the database's id.
	/// </summary>
	private static CadDatabaseCookie Database(CadEnvironment environment, StubDatabase database)
		=> environment.CadDatabaseProvider.TryProvide(database.Id, out var cookie) ? cookie : throw new InvalidOperationException();

	/// <summary>
	/// The using disposes the entry even if Append throws; only the new object's id is returned.
	/// </summary>
	private static ObjectId Append<T>(CadDbEntryBase<T> entry) where T : class, ICadDbObject
	{
		using (entry)
			return entry.Append().ObjectId;
	}

	/// <summary>
	/// Circle centered at (1,2) with a Z normal.
	/// </summary>
	private static ObjectId AddCircle(CadDatabaseCookie database, double radius)
		=> Append(database.NewEntry<IDbCircle>().CreateCircle(new CadPoint3D(1, 2, 0), CadVector3D.ZAxis, radius));

	/// <summary>The fields of an object opened through the library, closed again.</summary>
	private static Dictionary<string, object> Fields<T>(CadEnvironment environment, ObjectId id) where T : ICadDbObject
	{
		Assert.True(environment.OpenCadObjectService.TryOpen<T>(id, OpenMode.ForRead, out var opened));
		opened.Close();
		// The fields are read after Close and copied, so adding "Owner" leaves the stub's own map
		// untouched; the cast goes through object because T is an interface.
		return new Dictionary<string, object>(((StubDbObject)(object)opened).Fields) { ["Owner"] = opened.OwnerId() };
	}

	private static List<ObjectId> ModelSpace(CadEnvironment environment, StubDatabase database)
	{
		Assert.True(environment.OpenCadObjectService.TryOpen<IDbBlockTableRecord>(database.ModelSpaceId, OpenMode.ForRead, out var space));
		space.Close();
		// Ids of model space in append order, listed after the record is closed.
		return space.NewIterator().ToList();
	}

	[Fact]
	public void Primitives_factory_entries_append_entities_to_model_space_and_records_and_dictionaries_to_their_owners()
	{
		using var host = Start();
		var database = host.Documents.Active.Database;
		Run(environment =>
		{
			var db = Database(environment, database);
			// Table records and the dictionary stay out of model space; their owners are checked
			// below.
			var style = Append(db.NewEntry<IDbTextStyleTableRecord>().CreateTextStyleTableRecord("Notes"));
			var layer = Append(db.NewEntry<IDbLayerTableRecord>().CreateLayerTableRecord("Walls"));
			var block = Append(db.NewEntry<IDbBlockTableRecord>().CreateBlockTableRecord("Door"));
			var dictionary = Append(db.NewEntry<IDbDictionary>().CreateDictionary());
			ObjectId[] entities =
			[
				AddCircle(db, 3),
				Append(db.NewEntry<IDbLine>().CreateLine(new CadPoint3D(0, 0, 0), new CadPoint3D(4, 0, 0))),
				Append(db.NewEntry<IDbArc>().CreateArc(CadPoint3D.Zero, 2, 0, Math.PI)),
				Append(db.NewEntry<IDbPolyline>().CreatePolyline()),
				Append(db.NewEntry<IDbText>().CreateText(new CadPoint3D(5, 5, 0), "hello", style, 2.5, 0, CadVector3D.ZAxis)),
				Append(db.NewEntry<IDbMText>().TryCreateMText(new MTextData("multi", style) { TextHeight = 4 })),
				Append(db.NewEntry<IDbBlockReference>().CreateBlockReference(block, CadMatrix3D.Identity)),
			];
			using var empty = db.NewEntry<IDbMText>();
			// Empty text makes no MText; the unused entry is still disposed.
			Assert.Null(empty.TryCreateMText(new MTextData("", style)));

			// Model space holds exactly the seven entities, in the order they were appended.
			Assert.Equal(entities, ModelSpace(environment, database));
			Assert.Equal(3.0, Fields<IDbCircle>(environment, entities[0])["Radius"]);
			Assert.Equal(new CadPoint3D(4, 0, 0), Fields<IDbLine>(environment, entities[1])["End"]);
			Assert.Equal(Math.PI, Fields<IDbArc>(environment, entities[2])["EndAngle"]);
			Assert.Equal("hello", Fields<IDbText>(environment, entities[4])["Text"]);
			Assert.Equal(style, Fields<IDbMText>(environment, entities[5])["TextStyle"]);
			Assert.Equal(block, Fields<IDbBlockReference>(environment, entities[6])["BlockTableRecord"]);
			Assert.Equal(database.TextStyleTableId, Fields<IDbTextStyleTableRecord>(environment, style)["Owner"]);
			Assert.Equal(database.LayerTableId, Fields<IDbLayerTableRecord>(environment, layer)["Owner"]);
			Assert.Equal(database.NamedObjectsId, Fields<IDbDictionary>(environment, dictionary)["Owner"]);
			// A second layer named "Walls" is refused.
			Assert.Throws<Exceptions.DuplicateRecordNameException>(() => Append(db.NewEntry<IDbLayerTableRecord>().CreateLayerTableRecord("Walls")));

			CadPoint3D[] path = [new(0, 0, 0), new(4, 2, 0)];
			// Path runs from (0,0) to (4,2); this batch, vertices and face record included, is
			// expected in model space after the first seven.
			ObjectId[] made =
			[
				Append(db.NewEntry<IDb2DPolyline>().Create2DPolyline(Poly2DType.SimplePoly, path, 0, false, 0, 0, [0, 0], [1, 2])),
				Append(db.NewEntry<IDb2DPolyline>().Create2DPolyline()),
				Append(db.NewEntry<IDb3DPolyline>().Create3DPolyline(Poly3DType.SimplePoly, path, true)),
				Append(db.NewEntry<IDb3DPolyline>().Create3DPolyline()),
				Append(db.NewEntry<IDbSpline>().CreateSpline(path, [], [], KnotParametrization.Chord, 3, 0)),
				Append(db.NewEntry<IDbAttribute>().CreateAttribute()),
				Append(db.NewEntry<IDbAttributeDefinition>().CreateAttributeDefinition()),
				Append(db.NewEntry<IDbHatch>().CreateHatch()),
				Append(db.NewEntry<IDbOrdinateDimension>().CreateOrdinateDimension()),
				Append(db.NewEntry<IDbRotatedDimension>().CreateRotatedDimension()),
				Append(db.NewEntry<IDb3DPolylineVertex>().Create3DPolylineVertex(path[1])),
				Append(db.NewEntry<IDbPolyFaceMeshVertex>().CreatePolyFaceMeshVertex(path[1])),
				Append(db.NewEntry<IDbPolygonMeshVertex>().CreatePolygonMeshVertex(path[1])),
				Append(db.NewEntry<IDbFaceRecord>().CreateFaceRecord(0, 1, 2)),
			];
			Assert.Equal([.. entities, .. made], ModelSpace(environment, database));
			// Plot settings and layouts are owned by the named objects dictionary.
			Assert.Equal(database.NamedObjectsId, Fields<IDbPlotSettings>(environment, Append(db.NewEntry<IDbPlotSettings>().CreatePlotSettings()))["Owner"]);
			Assert.Equal(database.NamedObjectsId, Fields<IDbLayout>(environment, Append(db.NewEntry<IDbLayout>().CreateLayout()))["Owner"]);
			// The spline's fit points equal the path, and the face record's third vertex index is
			// 2.
			Assert.Equal((path, 2), (Fields<IDbSpline>(environment, made[4])["FitPoints"], Fields<IDbFaceRecord>(environment, made[13])["ThirdVertex"]));
			foreach (var polyline in new[] { made[0], made[2] })
			{
				Assert.True(environment.OpenCadObjectService.TryOpen<IDbCurve>(polyline, OpenMode.ForRead, out var curve));
				// Both polylines along the path have extents from (0,0) to (4,2).
				Assert.Equal((path[0], path[1]), (curve.GetGeomExtents().MinPoint, curve.GetGeomExtents().MaxPoint));
				curve.Close();
			}
			db.SaveAs(_file);
		});
	}

	[Fact]
	public void DocManager_lists_news_and_activates_documents_and_runs_on_the_command_line_and_in_application_context()
	{
		using var host = Start();
		Run(environment =>
		{
			var documents = environment.DocManager;
			var first = documents.ActiveDocument();
			// The new document becomes active.
			Assert.True(documents.TryNewDocument());
			var second = documents.ActiveDocument();
			Assert.Equal(2, documents.DocumentCount());
			Assert.Equal([first, second], documents.GetDocuments());

			// With activation off, AppContextNewDocument adds a third document but leaves the
			// second active.
			documents.DisableDocumentActivation();
			Assert.False(documents.IsDocumentActivationEnabled());
			var third = documents.AppContextNewDocument("none.dwt");
			Assert.Same(second, documents.ActiveDocument());
			documents.EnableDocumentActivation();
			Assert.True(documents.IsDocumentActivationEnabled());

			CadDocumentCookie current = null;
			// The application-context state's current document shares the second document's
			// database.
			documents.ExecuteInApplicationContext(state => current = state.CurrentDocument);
			Assert.Same(((StubDocument)second.Document).Database, ((StubDocument)current.Document).Database);
			// A failed open adds nothing, so the count stays 3.
			Assert.False(documents.TryAppContextOpenDocument("missing.dwg", out _));
			Assert.Equal(3, documents.DocumentCount());
			// Queued, not run: after Run returns, host.ReadLine gives the queued line and
			// host.Execute runs it, making 4 documents.
			documents.SendStringToExecute("NEW");
		});
		host.Execute(host.ReadLine());

		Assert.Equal(4, ((Services.IDocManager)host.Documents).DocumentCount());
	}

	[Fact]
	public void DocManager_writes_reads_opens_and_creates_drawing_files_with_the_same_objects()
	{
		// The two _file lines are what the argument-less OpenDocument and AppContextOpenDocument
		// read as their file, going by the names asserted below.
		using var host = Start(_file, _file);
		var database = host.Documents.Active.Database;
		var created = _file + ".new.dwg";
		var junk = _file + ".junk.dwg";
		Run(environment =>
		{
			var documents = environment.DocManager;
			var db = Database(environment, database);
			AddCircle(db, 7);
			// Written before any open, so every open of _file sees one circle of radius 7.
			documents.WriteDatabase(db, _file);
			documents.OpenDocument();
			documents.AppContextOpenDocument(new OpenParams());
			// The first document is the initial one, so it is skipped.
			Assert.Equal([_file, _file], documents.GetDocuments().Skip(1).Select(d => d.Document.FileName));

			Assert.True(documents.TryReadDatabase(_file, out var temporary));
			var read = (StubDatabase)temporary.Get().Database;
			Assert.Equal(7.0, Fields<IDbCircle>(environment, Assert.Single(ModelSpace(environment, read)))["Radius"]);
			// Disposing the temporary database removes it from the provider.
			temporary.Dispose();
			Assert.False(environment.CadDatabaseProvider.TryProvide(read.Id, out _));
			Assert.False(documents.TryReadDatabase(_file + ".missing", out _));
			// A text file is not a drawing: reading and opening it both fail.
			File.WriteAllText(junk, "junk");
			Assert.False(documents.TryReadDatabase(junk, out _));
			Assert.False(documents.TryAppContextOpenDocument(junk, out _));

			Assert.True(documents.TryAppContextOpenDocument(_file, out var opened));
			Assert.Equal(_file, opened.Document.FileName);
			Assert.Single(ModelSpace(environment, ((StubDocument)opened.Document).Database));

			// Creates the file; a second call on the same path gives a different id.
			var id = documents.OpenOrCreateDatabase(created);
			Assert.True(File.Exists(created));
			Assert.NotEqual(id, documents.OpenOrCreateDatabase(created));
		});
		// SAVE writes the active document, opened from _file with one circle, to the new path, and
		// OPEN shows that circle.
		host.Execute($"SAVE {created}");
		host.Execute($"OPEN {created}");

		Assert.Equal(created, host.Documents.Active.FileName);
		Assert.Single(host.Documents.Active.Database.OwnedBy(host.Documents.Active.Database.ModelSpaceId));
		host.Execute($"OPEN {_file}.missing");
		host.Execute($"OPEN {junk}");
		// Initial 1, two opens, the app-context open and OPEN of the created file make 5; the
		// missing and junk opens add nothing and leave the active one.
		Assert.Equal((5, created), (((Services.IDocManager)host.Documents).DocumentCount(), host.Documents.Active.FileName));
		Assert.Contains($"Can't find {_file}.missing.", host.Output.ToString());
		Assert.Contains($"{junk} is not a drawing file.", host.Output.ToString());
	}

	[Fact]
	public void DocumentCloser_closes_a_document_and_the_previous_one_becomes_active()
	{
		using var host = Start();
		host.Execute("NEW");
		var closed = host.Documents.Active;
		Run(environment =>
		{
			var documents = environment.DocManager;
			var first = documents.GetDocuments()[0];
			// Closing the active second document makes the first active again.
			environment.DocumentCloser.CloseDocument(documents.ActiveDocument());
			Assert.Equal(1, documents.DocumentCount());
			Assert.Same(first, documents.ActiveDocument());
		});
		// With no document manager reactors, the document still hears that it was closed.
		Assert.True(closed.IsClosed);
	}

	[Fact]
	public void CurrentDocumentSwitcher_makes_a_document_current_for_the_cookie_scope()
	{
		using var host = Start();
		host.Execute("NEW");
		Run(environment =>
		{
			var documents = environment.DocManager;
			var (first, second) = (documents.GetDocuments()[0], documents.ActiveDocument());
			// The switch lasts for the cookie's scope; once disposed, the second document is
			// active again.
			using (environment.CurrentDocumentSwitcher.WorkWith(first))
				Assert.Same(first, documents.ActiveDocument());
			Assert.Same(second, documents.ActiveDocument());
		});
	}

	[Fact]
	public void CadDatabaseProvider_finds_a_database_by_its_id_and_by_an_object_id_and_nothing_for_unknown_ones()
	{
		using var host = Start();
		var database = host.Documents.Active.Database;
		host.Execute("NEW");
		var closed = host.Documents.Active.Database;
		// After CLOSE, neither the closed database's id nor its object ids are found.
		host.Execute("CLOSE");
		Run(environment =>
		{
			var provider = environment.CadDatabaseProvider;
			Assert.True(provider.TryProvide(database.Id, out var byId));
			// An id of an object in the database leads to the same cookie as the database's own
			// id.
			Assert.True(provider.TryProvide(AddCircle(byId, 1), out var byObject));
			Assert.Same(byId, byObject);
			Assert.False(provider.TryProvide(closed.Id, out _));
			Assert.False(provider.TryProvide(closed.ModelSpaceId, out _));
		});
	}

	[Fact]
	public void OpenCadObjectService_opens_for_read_and_write_and_its_Dispose_reports_an_object_left_open()
	{
		using var host = Start();
		var database = host.Documents.Active.Database;
		ObjectId circle = default;
		Run(environment =>
		{
			var service = environment.OpenCadObjectService;
			circle = AddCircle(Database(environment, database), 1);
			Assert.True(service.TryOpen<IDbCircle>(circle, OpenMode.ForRead, out var read));
			Assert.Equal((true, false), (read.IsReadEnabled(), read.IsWriteEnabled()));
			// Erasing needs an open for write.
			Assert.Throws<Exceptions.NotOpenForWriteException>(() => read.Erase());
			read.Close();
			// Opening as the wrong type fails.
			Assert.False(service.TryOpen<IDbLine>(circle, OpenMode.ForRead, out _));
			Assert.True(service.TryOpen<IDbCircle>(circle, OpenMode.ForWrite, out var written));
			written.Erase();
			written.Close();
			// The read object, closed earlier, no longer reports read access.
			Assert.False(read.IsReadEnabled());
			Assert.False(service.TryOpen<IDbCircle>(circle, OpenMode.ForRead, out _));
			// An erased object opens only when erased objects are asked for.
			Assert.True(service.TryOpen<IDbCircle>(circle, OpenMode.ForRead, true, out var erased));
			erased.Close();
		});

		// An object left open makes Execute throw after the action, with this message.
		var left = Assert.Throws<InvalidOperationException>(() => Run(environment =>
			Assert.True(environment.OpenCadObjectService.TryOpen<IDbCircle>(circle, OpenMode.ForRead, true, out _))));
		Assert.Equal("Some object isn't close", left.Message);
	}

	[Fact]
	public void Database_cookie_saves_inserts_wblocks_and_deep_clones_with_an_id_mapping()
	{
		using var host = Start();
		var database = host.Documents.Active.Database;
		Run(environment =>
		{
			var db = Database(environment, database);
			var circle = AddCircle(db, 2);
			db.SaveAs(_file);
			// Each saved object is a tab-separated line naming its class, with fields such as
			// "Radius=D:2".
			Assert.Contains(File.ReadAllLines(_file), line => line.Contains("\tCircle\t") && line.Contains("Radius=D:2"));

			var copy = db.Wblock();
			var copied = (StubDatabase)copy.Database;
			Assert.Equal(2.0, Fields<IDbCircle>(environment, Assert.Single(ModelSpace(environment, copied)))["Radius"]);
			// Wblock of the circle alone with base (1,1) gives one entity and that insertion base.
			var part = (StubDatabase)db.Wblock([circle], new CadPoint3D(1, 1, 0)).Database;
			Assert.Equal((1, new CadPoint3D(1, 1, 0)), (ModelSpace(environment, part).Count, part.InsertionBase));

			// Inserting under a name makes a block record "Copy" that owns the one circle of copy.
			var block = db.Insert("Copy", copy);
			Assert.Equal("Copy", database.Find(block).Get<string>("Name"));
			Assert.Single(database.OwnedBy(block));
			// The 16 values are read row by row; row 0 is 1,0,0,10, a shift of 10 in X, so center
			// (1,2) becomes (11,2).
			db.Insert(new CadMatrix3D([1, 0, 0, 10, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1]), copy);
			Assert.Equal(new CadPoint3D(11, 2, 0), Fields<IDbCircle>(environment, ModelSpace(environment, database)[^1])["Center"]);

			// Clones the circle into the same model space, then aborts: the mapping is returned
			// and the clone is gone.
			db.DeepCloneObjects([circle], database.ModelSpaceId, db, false);
			var clone = ModelSpace(environment, database)[^1];
			var mapping = db.AbortDeepClone();
			Assert.Equal(new DbIdPair(circle, clone), Assert.Single(mapping));
			Assert.Equal((database.Id, database.Id), (mapping.OriginalDatabase, mapping.DestinationDatabase));
			Assert.DoesNotContain(clone, ModelSpace(environment, database));
		});
	}

	[Fact]
	public void Database_cookie_purges_audits_scales_linetypes_and_turns_undo_recording_off_for_a_scope()
	{
		using var host = Start();
		var database = host.Documents.Active.Database;
		Run(environment =>
		{
			var db = Database(environment, database);
			var used = Append(db.NewEntry<IDbLayerTableRecord>().CreateLayerTableRecord("Used"));
			var unused = Append(db.NewEntry<IDbLayerTableRecord>().CreateLayerTableRecord("Unused"));
			var circle = AddCircle(db, 1);
			Assert.True(environment.OpenCadObjectService.TryOpen<IDbCircle>(circle, OpenMode.ForWrite, out var entity));
			entity.SetLayer("Used");
			entity.Close();

			// Only the unreferenced layer is purged; "Used" is the circle's layer.
			Assert.Equal([unused], db.Purge());
			Assert.True(environment.OpenCadObjectService.TryOpen<IDbLayerTableRecord>(used, OpenMode.ForWrite, out var layer));
			layer.Erase();
			layer.Close();
			// After the circle's layer is erased, the audit puts the circle on layer "0".
			db.Audit(new AuditInfo());
			Assert.Equal("0", Fields<IDbCircle>(environment, circle)["Layer"]);

			db.SetLtScale(2.5);
			Assert.Equal(2.5, db.GetLtScale());
			// Undo recording is off only inside the using scope.
			using (db.DisableUndoRecording())
				Assert.False(database.IsUndoRecording);
			Assert.True(database.IsUndoRecording);
		});
	}

	private sealed class AuditInfo : IDbAuditInfo;
	private sealed class OpenParams : IDocOpenParams;
}
