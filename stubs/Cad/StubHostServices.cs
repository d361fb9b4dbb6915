// Stand-in CAD host: entity to mesh, licence, environment variables, parametric parts and flatten. Not a CAD system.
using Galmeria.CadInterop;
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.ParametricModeling;
using Galmeria.CadInterop.Services;

namespace Galmeria.Cad.Stub;

/// <summary>
/// Entity to mesh: an entity with vertices and faces gives them as a mesh; faceter settings, where
/// given, are read and must be positive (flat facets deviate from nothing, so they change no
/// facet). An entity without geometry, or of another kind, gives false.
/// </summary>
internal sealed class StubMeshConverter(StubCadHost host) : IEntityToMeshConverter
{
	internal static bool TryMesh(ICadDbEntity entity, CadMatrix3D transformation, out Mesh mesh)
	{
		mesh = null;
		if (entity is not (StubSubDMesh or StubFace or StubPolygonMesh or StubPolyFaceMesh or Stub3DSolid or StubSurface or StubRegion))
			return false;
		var @object = (StubDbObject)entity;
		var vertices = @object.Get<CadPoint3D[]>("Vertices");
		var faces = @object.Get<int[]>("Faces");
		if (vertices is not { Length: > 0 } || faces is not { Length: > 0 })
			return false;
		for (var i = 0; i < faces.Length; i += faces[i] + 1)
			if (faces[i] < 3 || i + faces[i] >= faces.Length || faces.Skip(i + 1).Take(faces[i]).Any(k => k < 0 || k >= vertices.Length))
				return false;
		mesh = new Mesh(vertices.Select(p => StubEntityGeometry.Transform(transformation, p)).ToArray(), faces.ToArray());
		return true;
	}

	private bool SettingsAllowFaceting(IFaceterSettings settings)
	{
		using var environment = new CadEnvironment(host.Gate.EnvironmentInternalProvider.CadEnvironment, new ConsoleLogger(host.Output));
		return settings.GetFaceterDevSurface(environment) > 0 && settings.GetFaceterDevNormal(environment) > 0;
	}

	bool IEntityToMeshConverter.TryConvert(ICadDbEntity entity, IFaceterSettings faceterSettings, out Mesh mesh)
	{
		mesh = null;
		return SettingsAllowFaceting(faceterSettings) && TryMesh(entity, CadMatrix3D.Identity, out mesh);
	}

	bool IEntityToMeshConverter.TryConvert(IDbFace face, out Mesh mesh) => TryMesh(face, CadMatrix3D.Identity, out mesh);
	bool IEntityToMeshConverter.TryConvert(IDbPolygonMesh polygonMesh, out Mesh mesh) => TryMesh(polygonMesh, CadMatrix3D.Identity, out mesh);
	bool IEntityToMeshConverter.TryConvert(IDbPolyFaceMesh polyFaceMesh, out Mesh mesh) => TryMesh(polyFaceMesh, CadMatrix3D.Identity, out mesh);
	bool IEntityToMeshConverter.TryConvert(IDb3DSolid solid, IFaceterSettings faceterSettings, out Mesh mesh) => ((IEntityToMeshConverter)this).TryConvert((ICadDbEntity)solid, faceterSettings, out mesh);
	bool IEntityToMeshConverter.TryConvert(IDbSurface surface, IFaceterSettings faceterSettings, out Mesh mesh) => ((IEntityToMeshConverter)this).TryConvert((ICadDbEntity)surface, faceterSettings, out mesh);
	bool IEntityToMeshConverter.TryConvert(IDbRegion region, IFaceterSettings faceterSettings, out Mesh mesh) => ((IEntityToMeshConverter)this).TryConvert((ICadDbEntity)region, faceterSettings, out mesh);
	bool IEntityToMeshConverter.TryConvert(IDbSubDMesh subDMesh, out Mesh mesh) => TryMesh(subDMesh, CadMatrix3D.Identity, out mesh);

	/// <summary>One mesh per meshable entity of the block, placed by the reference's transformation.</summary>
	IReadOnlyList<Mesh> IEntityToMeshConverter.Convert(IDbBlockReference blockReference, IFaceterSettings faceterSettings)
	{
		var reference = (StubDbObject)blockReference;
		if (!SettingsAllowFaceting(faceterSettings))
			return [];
		var transformation = reference.Get<CadMatrix3D>("Transformation");
		return reference.Database.OwnedBy(reference.Get<ObjectId>("BlockTableRecord")).OfType<ICadDbEntity>()
			.Select(entity => TryMesh(entity, transformation, out var mesh) ? mesh : null).Where(mesh => mesh != null).ToList();
	}
}

/// <summary>The licence server of the stand-in: it always refuses.</summary>
internal sealed class StubProtectionManager : IProtectionManager
{
	bool IProtectionManager.InitializeLicense(ApplicationInformation applicationInformation, LicenseFeature productFeatures, LicenseFeature bimFeature) => false;
}

/// <summary>Environment variables, kept in a dictionary.</summary>
internal sealed class StubEnvironmentVariables : IEnvironmentVariablesManager
{
	private readonly Dictionary<string, string> _variables = new() { ["LEGACYCODESEARCH"] = "0", ["ACAD"] = "" };

	bool IEnvironmentVariablesManager.LegacyCodeSearch() => _variables["LEGACYCODESEARCH"] == "1";
	void IEnvironmentVariablesManager.SetLegacyCodeSearch(bool value) => _variables["LEGACYCODESEARCH"] = value ? "1" : "0";
	void IEnvironmentVariablesManager.SetSupportFileSearchPaths(string paths) => _variables["ACAD"] = paths;
	string IEnvironmentVariablesManager.GetSupportFileSearchPaths() => _variables["ACAD"];
}

/// <summary>
/// Parametric 3D parts, kept in memory (<see cref="StubPart"/>): restoring a part from its bytes
/// creates one in a block table record, with an entity id of its own.
/// </summary>
internal sealed class StubPartsManipulator(StubCadHost host) : IMc3DPartsManipulator
{
	private readonly List<StubPart> _parts = [];

	/// <summary>A new anonymous block in the active drawing.</summary>
	private ObjectId NewBlockTableRecord()
	{
		var database = host.Documents.Active.Database;
		var record = new StubBlockTableRecord();
		record.Set("Name", $"*U{database.Objects.Count}");
		((StubBlockTable)database.Find(database.BlockTableId)).AddRecord(record);
		return record.Id;
	}

	private StubPart Part(Guid partId) => _parts.Find(p => p.Id == partId) ?? throw new ArgumentException($"No part {partId}.", nameof(partId));

	private StubPart FirstIn(ObjectId blockTableRecordId) => _parts.Find(p => p.BlockTableRecordId == blockTableRecordId);

	bool IMc3DPartsManipulator.Save3DPartToBytes(ObjectId entityId, out byte[] data, out Color color, out Transparency transparency, out ParametricModelingImportResult importResult)
	{
		var part = _parts.Find(p => p.EntityId == entityId);
		data = part?.ToBytes();
		color = part?.Color ?? default;
		transparency = part?.Transparency ?? default;
		importResult = part?.ImportResult();
		return part != null;
	}

	bool IMc3DPartsManipulator.Restore3DPartFromBytes(byte[] data, out ObjectId blockTableRecordId, out ParametricModelingImportResult importResult)
	{
		blockTableRecordId = StubPart.Parse(data) == null ? default : NewBlockTableRecord();
		return ((IMc3DPartsManipulator)this).Restore3DPartFromBytes(data, blockTableRecordId, out importResult);
	}

	bool IMc3DPartsManipulator.Restore3DPartFromBytes(byte[] data, ObjectId blockTableRecordId, out ParametricModelingImportResult importResult)
	{
		var record = host.Documents.Active?.Database.Find(blockTableRecordId) as StubBlockTableRecord;
		var part = record == null ? null : StubPart.Parse(data);
		importResult = part?.ImportResult();
		if (part == null)
			return false;
		part.BlockTableRecordId = blockTableRecordId;
		part.EntityId = record.Database.Append(new StubPartEntity().Set("PartId", part.Id.ToString()), blockTableRecordId).Id;
		part.Rebuild();
		_parts.Add(part);
		return true;
	}

	bool IMc3DPartsManipulator.TryGetVariable(ObjectId blockTableRecordId, Guid variableId, out Variable variable)
	{
		variable = FirstIn(blockTableRecordId)?.GetVariable(variableId);
		return variable != null;
	}

	bool IMc3DPartsManipulator.TrySetVariableExpression(ObjectId blockTableRecordId, Guid variableId, string expression)
		=> FirstIn(blockTableRecordId)?.TrySetExpression(variableId, expression) == true;

	bool IMc3DPartsManipulator.TryGetPlanarSketch(Guid sketchId, out PlanarSketch planarSketch)
	{
		planarSketch = _parts.SelectMany(p => p.Sketches).Select(s => s.Sketch).FirstOrDefault(s => s.ObjectId == sketchId);
		return planarSketch != null;
	}

	Guid IMc3DPartsManipulator.GetFirstMcPartIdInBlockTableRecord(ObjectId blockTableRecordId) => FirstIn(blockTableRecordId)?.Id ?? Guid.Empty;
	ObjectId IMc3DPartsManipulator.ConvertId(Guid partId) => _parts.Find(p => p.Id == partId)?.EntityId ?? default;
	void IMc3DPartsManipulator.RebuildContent(Guid partId) => Part(partId).Rebuild();

	bool IMc3DPartsManipulator.TryConvertToMeshes(Guid partId, out IReadOnlyList<Mesh> meshes)
	{
		meshes = _parts.Find(p => p.Id == partId)?.Meshes();
		return meshes != null;
	}

	DbExtents IMc3DPartsManipulator.GetGeomExtents(Guid partId) => Part(partId).Extents();

	/// <summary>The vertices of the part's profiles (of a circle, its centre).</summary>
	CadPoint3D[] IMc3DPartsManipulator.GetGripPoints(Guid partId) => Part(partId).Solids.SelectMany(s => s.Outline).ToArray();

	/// <summary>
	/// The end or mid points of the part's edges, or the centres of its circles at both ends of
	/// their extrusion, nearest the pick point first; none for another mode.
	/// </summary>
	CadPoint3D[] IMc3DPartsManipulator.GetOsnapPoints(Guid partId, OsnapMode osnapMode, GsMarker gsSelectionMark, CadPoint3D pickPoint, CadPoint3D lastPoint, CadMatrix3D viewXform)
	{
		var part = Part(partId);
		var edges = part.Meshes().SelectMany(StubEntityGeometry.MeshEdges).ToList();
		IEnumerable<CadPoint3D> points = osnapMode switch
		{
			OsnapMode.End => edges.SelectMany(e => new[] { e.Start, e.End }),
			OsnapMode.Mid => edges.Select(e => Geometry.Add(e.Start, Geometry.Scale(Geometry.Vector(e.Start, e.End), 0.5))),
			OsnapMode.Center => part.Solids.Where(s => s.Circle != null).SelectMany(s => new[] { s.Circle.Center, Geometry.Add(s.Circle.Center, s.Extrusion) }),
			_ => [],
		};
		return points.Distinct().OrderBy(p => Geometry.Distance(p, pickPoint)).ToArray();
	}

	bool IMc3DPartsManipulator.TryGetSurfaceArea(Guid partId, out double area)
	{
		area = _parts.Find(p => p.Id == partId)?.SurfaceArea() ?? 0;
		return area != 0;
	}

	/// <summary>Draws the edges of the part's meshes as lines; only the host's own drawing can be drawn to.</summary>
	void IMc3DPartsManipulator.WorldDraw(IGiWorldDraw giWorldDraw, Guid partId)
		=> ((StubDrawing)giWorldDraw).Lines.AddRange(Part(partId).Meshes().SelectMany(StubEntityGeometry.MeshEdges));
}

/// <summary>The entity of a parametric part in its block.</summary>
internal sealed class StubPartEntity : StubEntity;

/// <summary>
/// Flattening: the edges of the entities are projected along the plane's normal onto the plane,
/// and each projected edge that is not a point, and not already there, is written into the block
/// as a line. (The stand-in hides nothing but the edges that fall together.)
/// </summary>
internal sealed class StubFlattenService(StubCadHost host) : IMcFlattenService
{
	private const int CircleSegments = 32;

	bool IMcFlattenService.TryCalculateHiddenEdges(CadPoint3D pointOnPlainInWCS, CadVector3D planeNormalInWCS, ObjectId entityIdForProjection, ObjectId outBlockTableRecordId)
		=> ((IMcFlattenService)this).TryCalculateHiddenEdges(pointOnPlainInWCS, planeNormalInWCS, [entityIdForProjection], outBlockTableRecordId);

	bool IMcFlattenService.TryCalculateHiddenEdges(CadPoint3D pointOnPlainInWCS, CadVector3D planeNormalInWCS, ObjectId[] entitiesIdsForProjection, ObjectId outBlockTableRecordId)
	{
		var entities = entitiesIdsForProjection.Select(id => StubEntityGeometry.Find(host, id)).ToList();
		if (StubEntityGeometry.Find(host, outBlockTableRecordId) is not StubBlockTableRecord record || entities.Any(e => e is not StubEntity)
			|| Geometry.Length(planeNormalInWCS) == 0)
			return false;
		var normal = Geometry.Unit(planeNormalInWCS);
		CadPoint3D Project(CadPoint3D p) => Geometry.Add(p, Geometry.Scale(normal, -Geometry.Dot(Geometry.Vector(pointOnPlainInWCS, p), normal)));
		var written = new List<(CadPoint3D, CadPoint3D)>();
		foreach (var (start, end) in entities.SelectMany(e => StubEntityGeometry.Edges(host, e, CircleSegments)).ToList())
		{
			var (a, b) = (Project(start), Project(end));
			if (Geometry.Distance(a, b) < 1e-9 || written.Any(w => Same(w, (a, b))))
				continue;
			written.Add((a, b));
			record.Database.Append(new StubLine().Set("Start", a).Set("End", b), record.Id);
		}
		return true;
	}

	private static bool Same((CadPoint3D A, CadPoint3D B) x, (CadPoint3D A, CadPoint3D B) y)
		=> Geometry.Distance(x.A, y.A) + Geometry.Distance(x.B, y.B) < 1e-9 || Geometry.Distance(x.A, y.B) + Geometry.Distance(x.B, y.A) < 1e-9;
}
