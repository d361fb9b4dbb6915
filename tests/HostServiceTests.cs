/*
 * Tests the host services an add-in reaches through its CadEnvironment: licensing, environment
 * variables, parametric parts, flattening and mesh conversion. Each test runs its body either in
 * the start callback of TestAddIn.Start or through the dispatcher executor captured there. The
 * body stores what it sees in outer locals, and the assertions read them after the body has
 * returned. The Append helper and the FaceterSettings class supply database entries and a faceter
 * deviation whose reads are counted.
 */
using System.Text;
using Galmeria.Cad.Stub;
using Galmeria.CadInterop.Context;
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.Entries;
using Galmeria.CadInterop.ParametricModeling;
using Galmeria.CadInterop.Services;
using Xunit;

namespace Galmeria.CadInterop.Tests;

/// <summary>Jobs F1-F5: the host services that add-ins reach through their CadEnvironment.</summary>
public class HostServiceTests
{
	/// <summary>
	/// Disposes the entry only after its Append has produced the id, so callers can pass a freshly
	/// created entry inline.
	/// </summary>
	private static ObjectId Append<T>(CadDbEntryBase<T> entry) where T : class, ICadDbObject
	{
		using (entry)
			return entry.Append().ObjectId;
	}

	[Fact]
	public void Licence_is_refused_by_the_stand_in_and_a_null_feature_is_rejected()
	{
		// Nullable, so the later Assert.False also fails if the callback never assigned it.
		bool? licensed = null;
		Exception rejected = null;
		using var host = TestAddIn.Start(p =>
		{
			var protection = p.CadEnvironment.ProtectionManager;
			var application = new ApplicationInformation("Test", "1.0", "", "1.0.0");
			var feature = new LicenseFeature("Product", "1.0");
			licensed = protection.InitializeLicense(application, feature, feature);
			try
			{
				// A null third feature must throw ArgumentNullException with ParamName
				// "bimFeature", as asserted below.
				protection.InitializeLicense(application, feature, null);
			}
			catch (ArgumentNullException e)
			{
				rejected = e;
			}
		});

		Assert.False(licensed);
		Assert.Equal("bimFeature", ((ArgumentNullException)rejected).ParamName);
	}

	[Fact]
	public void Environment_variables_keep_legacy_code_search_and_add_a_support_path_only_once()
	{
		bool legacy = false;
		IReadOnlyList<string> paths = null;
		using var host = TestAddIn.Start(p =>
		{
			var variables = p.CadEnvironment.EnvironmentVariablesManager;
			variables.SetLegacyCodeSearch(true);
			legacy = variables.LegacyCodeSearch();
			variables.AddSupportFileSearchPath(@"C:\Support");
			variables.AddSupportFileSearchPath(@"C:\Fonts");
			// Adding C:\Support a second time must not add a duplicate, so the expected list keeps
			// first-insertion order: Support, then Fonts.
			variables.AddSupportFileSearchPath(@"C:\Support");
			paths = variables.GetSupportFileSearchPaths();
		});

		Assert.True(legacy);
		Assert.Equal([@"C:\Support", @"C:\Fonts"], paths);
	}

	[Fact]
	public void A_part_restored_from_bytes_takes_a_new_expression_rebuilds_and_saves_back()
	{
		var widthId = Guid.NewGuid();
		// The part text defines Width = 4 and Thickness = Width / 2 = 2, a sketch extruded by
		// Thickness, and a 4 by 3 rectangle as its contour.
		var data = Encoding.UTF8.GetBytes($"""
			PART Plate
			VAR {widthId}|Width|plate width|4
			VAR {Guid.NewGuid()}|Thickness|plate thickness|Width / 2
			SKETCH Base|0,0,1|1,0,0|0,1,0|Thickness
			POLYLINE 0,0,0|4,0,0|4,3,0|0,3,0
			""");
		ParametricModelingImportResult restored = null, saved = null;
		Variable width = null;
		PlanarSketch sketch = null;
		// Both flags start at the opposite of their expected value, so the assertions also prove
		// the callback assigned them.
		bool rejected = true, sameSketch = false;
		DbExtents extents = null;
		double area = 0;
		byte[] bytes = null;
		IReadOnlyList<Mesh> meshes = null;
		CadPoint3D[] grips = null, ends = null, mids = null, centres = null;
		var drawing = new StubDrawing();
		ObjectId flat = default;
		using var host = TestAddIn.Start(p =>
		{
			var parts = p.CadEnvironment.Mc3DPartsManipulator;
			Assert.True(parts.Restore3DPartFromBytes(data, out var recordId, out restored));
			var partId = parts.GetFirstMcPartIdInBlockTableRecord(recordId);
			// Width may not refer to itself, so this call must return false and leave the
			// expression unchanged.
			rejected = parts.TrySetVariableExpression(recordId, widthId, "Width + 1");
			// "2 * (1 + 2)" gives Width = 6, so Thickness = Width / 2 becomes 3 and the extrusion
			// is 3 high.
			Assert.True(parts.TrySetVariableExpression(recordId, widthId, "2 * (1 + 2)"));
			Assert.True(parts.TryGetVariable(recordId, widthId, out width));
			sameSketch = parts.TryGetPlanarSketch(restored.PlanarSketches[0].ObjectId, out sketch);
			// The rebuild comes before the geometry queries, which expect the height of 3. That
			// gives extents up to (4, 3, 3) and an area of 2 * 12 for the caps plus perimeter 14 *
			// 3 for the sides, 66 in all.
			parts.RebuildContent(partId);
			extents = parts.GetGeomExtents(partId);
			Assert.True(parts.TryGetSurfaceArea(partId, out area));
			// The saved bytes must carry the new expression text, and the saved part must keep the
			// PartId it was restored with.
			Assert.True(parts.Save3DPartToBytes(parts.ConvertId(partId), out bytes, out _, out _, out saved));
			// The prism mesh has bottom vertices 0-3 at z = 0 and top vertices 4-7 at z = 3. Faces
			// are count-prefixed lists, so six quads take 6 * 5 = 30 entries.
			Assert.True(parts.TryConvertToMeshes(partId, out meshes));
			// The grip points are expected to be the four bottom corners.
			grips = parts.GetGripPoints(partId);
			// The end pick (4, 0.1, 3) and the mid pick (2, 0.1, 0) lie nearest (4, 0, 3) and (2,
			// 0, 0). The assertions expect those points first among the 8 corners and the 12 edge
			// midpoints.
			ends = parts.GetOsnapPoints(partId, OsnapMode.End, new GsMarker(0), new CadPoint3D(4, 0.1, 3), default, CadMatrix3D.Identity);
			mids = parts.GetOsnapPoints(partId, OsnapMode.Mid, new GsMarker(0), new CadPoint3D(2, 0.1, 0), default, CadMatrix3D.Identity);
			// A prism has no arc, so the centre snap is expected to return no points.
			centres = parts.GetOsnapPoints(partId, OsnapMode.Center, new GsMarker(0), default, default, CadMatrix3D.Identity);
			parts.WorldDraw(drawing, partId);
			Assert.True(p.CadEnvironment.CadDatabaseProvider.TryProvide(recordId, out var db));
			flat = Append(db.NewEntry<IDbBlockTableRecord>().CreateBlockTableRecord("Flat"));
			// Viewed along Z, the top and bottom rectangles project onto each other, so the Flat
			// block is expected to hold only 4 lines.
			Assert.True(p.CadEnvironment.McFlattenService.TryCalculateHiddenEdges(CadPoint3D.Zero, CadVector3D.ZAxis, parts.ConvertId(partId), flat));
		});

		Assert.Equal(("Plate", 4.0, 2.0), (restored.PartName, restored.Variables[0].Value, restored.Variables[1].Value));
		Assert.False(rejected);
		Assert.Equal(("2 * (1 + 2)", 6.0), (width.Expression, width.Value));
		Assert.True(sameSketch);
		Assert.Equal(4, ((PolylinePlanarSketchContour)sketch.Contours[0]).Points.Count);
		Assert.Equal(new CadPoint3D(4, 3, 3), extents.MaxPoint);
		Assert.Equal(2 * 12 + 14 * 3, area, 9);
		Assert.Contains("|2 * (1 + 2)", Encoding.UTF8.GetString(bytes));
		Assert.Equal(restored.PartId, saved.PartId);
		var prism = Assert.Single(meshes);
		Assert.Equal([new(0, 0, 0), new(4, 0, 0), new(4, 3, 0), new(0, 3, 0), new(0, 0, 3), new(4, 0, 3), new(4, 3, 3), new(0, 3, 3)], prism.Vertices);
		Assert.Equal([4, 3, 2, 1, 0, 4, 4, 5, 6, 7, 4, 0, 1, 5, 4], prism.Faces.Take(15));
		Assert.Equal(30, prism.Faces.Count);
		Assert.Equal(prism.Vertices.Take(4), grips);
		Assert.Equal((8, new CadPoint3D(4, 0, 3), 12, new CadPoint3D(2, 0, 0)), (ends.Length, ends[0], mids.Length, mids[0]));
		Assert.Empty(centres);
		Assert.Equal(12, drawing.Lines.Count);
		Assert.Equal(4, host.Documents.Active.Database.OwnedBy(flat).Count());
	}

	[Fact]
	public void Flatten_writes_the_projected_edges_into_the_block_dropping_points_and_edges_that_fall_together()
	{
		IDispatcherCadContextExecutor executor = null;
		// The executor is taken from the start callback so that later work can run through it
		// after the host has started.
		using var host = TestAddIn.Start(p => executor = p.DispatcherCadContextExecutor);
		var database = host.Documents.Active.Database;
		ObjectId block = default, meshBlock = default;
		var done = false;
		executor.Execute(environment =>
		{
			Assert.True(environment.CadDatabaseProvider.TryProvide(database.Id, out var db));
			block = Append(db.NewEntry<IDbBlockTableRecord>().CreateBlockTableRecord("Flat"));
			// Viewed from (0,0,-1) along Z, the first line projects to (0,0)-(4,0). The second
			// line covers the same edge reversed, and the vertical third line shrinks to a point,
			// so both are expected to be dropped. The fourth line projects to (0,0)-(0,2).
			ObjectId[] lines =
			[
				Append(db.NewEntry<IDbLine>().CreateLine(new CadPoint3D(0, 0, 0), new CadPoint3D(4, 0, 5))),
				Append(db.NewEntry<IDbLine>().CreateLine(new CadPoint3D(4, 0, 3), new CadPoint3D(0, 0, 3))),
				Append(db.NewEntry<IDbLine>().CreateLine(new CadPoint3D(1, 1, 0), new CadPoint3D(1, 1, 9))),
				Append(db.NewEntry<IDbLine>().CreateLine(new CadPoint3D(0, 0, 1), new CadPoint3D(0, 2, 7))),
			];
			done = environment.McFlattenService.TryCalculateHiddenEdges(new CadPoint3D(0, 0, -1), CadVector3D.ZAxis, lines, block);
			meshBlock = Append(db.NewEntry<IDbBlockTableRecord>().CreateBlockTableRecord("FlatMesh"));
			// The triangle lies at z = 1 and is flattened from the origin. Its three edges are
			// expected at z = 0, in face order.
			var triangle = Append(db.NewEntry<IDbSubDMesh>().CreateSubDMesh([new(0, 0, 1), new(2, 0, 1), new(2, 2, 1)], [3, 0, 1, 2]));
			Assert.True(environment.McFlattenService.TryCalculateHiddenEdges(CadPoint3D.Zero, CadVector3D.ZAxis, triangle, meshBlock));
		}, CancellationToken.None);

		Assert.True(done);
		Assert.Equal([(new CadPoint3D(0, 0, -1), new CadPoint3D(4, 0, -1)), (new CadPoint3D(0, 0, -1), new CadPoint3D(0, 2, -1))],
			database.OwnedBy(block).Select(line => (line.Get<CadPoint3D>("Start"), line.Get<CadPoint3D>("End"))));
		Assert.Equal([(new CadPoint3D(0, 0, 0), new CadPoint3D(2, 0, 0)), (new CadPoint3D(2, 0, 0), new CadPoint3D(2, 2, 0)), (new CadPoint3D(2, 2, 0), new CadPoint3D(0, 0, 0))],
			database.OwnedBy(meshBlock).Select(line => (line.Get<CadPoint3D>("Start"), line.Get<CadPoint3D>("End"))));
	}

	/// <summary>
	/// Only surface-deviation reads are counted; the normal deviation returns the same value
	/// uncounted.
	/// </summary>
	private sealed class FaceterSettings(double deviation) : IFaceterSettings
	{
		public int Reads;
		public double GetFaceterDevSurface(CadEnvironment environment)
		{
			Reads++;
			return deviation;
		}
		public double GetFaceterDevNormal(CadEnvironment environment) => deviation;
	}

	[Fact]
	public void Meshable_entities_and_those_of_a_block_reference_become_meshes_and_a_solid_without_geometry_does_not()
	{
		IDispatcherCadContextExecutor executor = null;
		using var host = TestAddIn.Start(p => executor = p.DispatcherCadContextExecutor);
		var database = host.Documents.Active.Database;
		var settings = new FaceterSettings(0.1);
		Mesh direct = null;
		IReadOnlyList<Mesh> inBlock = null;
		// Both flags start true, so the Assert.False checks also prove they were assigned.
		bool solidMeshed = true, refused = true;
		executor.Execute(environment =>
		{
			Assert.True(environment.CadDatabaseProvider.TryProvide(database.Id, out var db));
			var converter = environment.EntityToMeshConverter;
			CadPoint3D[] square = [new(0, 0, 0), new(1, 0, 0), new(1, 1, 0), new(0, 1, 0)];
			using var meshEntry = db.NewEntry<IDbSubDMesh>().CreateSubDMesh(square, [4, 0, 1, 2, 3]);
			var subDMesh = meshEntry.Append();
			using var solidEntry = db.NewEntry<IDb3DSolid>().Create3DSolid();
			// A solid created without geometry must not yield a mesh.
			solidMeshed = converter.TryConvert(solidEntry.Append(), settings, out _);
			Assert.True(converter.TryConvert(subDMesh, out direct));
			// A separate instance with deviation 0 must be refused, and its reads do not add to
			// settings.Reads.
			refused = converter.TryConvert((ICadDbEntity)subDMesh, new FaceterSettings(0), out _);

			var block = db.Insert("Box", db);
			using var referenceEntry = db.NewEntry<IDbBlockReference>().CreateBlockReference(block,
				new CadMatrix3D([1, 0, 0, 10, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1]));
			inBlock = converter.Convert(referenceEntry.Append(), settings);
		}, CancellationToken.None);

		Assert.False(solidMeshed);
		Assert.False(refused);
		Assert.Equal([new(0, 0, 0), new(1, 0, 0), new(1, 1, 0), new(0, 1, 0)], direct.Vertices);
		Assert.Equal([4, 0, 1, 2, 3], direct.Faces);
		var moved = Assert.Single(inBlock);
		Assert.Equal([new(10, 0, 0), new(11, 0, 0), new(11, 1, 0), new(10, 1, 0)], moved.Vertices);
		// The count covers only the settings instance shared by the solid attempt and the block
		// conversion.
		Assert.Equal(2, settings.Reads);
	}
}
