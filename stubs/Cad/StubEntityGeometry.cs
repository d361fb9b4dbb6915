// Stand-in CAD host: the edges of the stand-in's entities, in world coordinates, for flattening and
// meshing. Not a CAD system.
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.ParametricModeling;
using Galmeria.CadInterop.Services;

namespace Galmeria.Cad.Stub;

/// <summary>Reads the geometry the stand-in's entities keep in their fields.</summary>
internal static class StubEntityGeometry
{
	/// <summary>The object with this id in any open drawing; ids are unique in the host.</summary>
	internal static StubDbObject Find(StubCadHost host, ObjectId id)
		=> ((IDocManager)host.Documents).GetDocuments().Cast<StubDocument>().Select(d => d.Database.Find(id)).FirstOrDefault(o => o != null);

	/// <summary>
	/// The straight edges of an entity: lines, polyline segments (2D and 3D too), circles and arcs
	/// as chords (<paramref name="segments"/> to a full turn), the edges of a block reference's
	/// entities, the edges of the faces of a meshable entity's mesh or of a part's meshes.
	/// </summary>
	internal static IEnumerable<(CadPoint3D Start, CadPoint3D End)> Edges(StubCadHost host, StubDbObject entity, int segments)
	{
		switch (entity)
		{
			case StubLine:
				yield return (entity.Get<CadPoint3D>("Start"), entity.Get<CadPoint3D>("End"));
				break;
			case StubPolyline or Stub2DPolyline or Stub3DPolyline:
				var vertices = entity.Get<CadPoint3D[]>("Vertices") ?? [];
				var count = entity.Get<bool>("Closed") ? vertices.Length : vertices.Length - 1;
				for (var i = 0; i < count; i++)
					yield return (vertices[i], vertices[(i + 1) % vertices.Length]);
				break;
			case StubCircle or StubArc:
				var points = Arc(entity, segments);
				for (var i = 0; i + 1 < points.Count; i++)
					yield return (points[i], points[i + 1]);
				break;
			case StubBlockReference:
				var transformation = entity.Get<CadMatrix3D>("Transformation");
				foreach (var child in entity.Database.OwnedBy(entity.Get<ObjectId>("BlockTableRecord")).ToList())
					foreach (var (start, end) in Edges(host, child, segments))
						yield return (Transform(transformation, start), Transform(transformation, end));
				break;
			case StubPartEntity:
				IMc3DPartsManipulator parts = host.Gate.EnvironmentInternalProvider.CadEnvironment.Mc3DPartsManipulator;
				if (parts.TryConvertToMeshes(Guid.Parse(entity.Get<string>("PartId")), out var meshes))
					foreach (var edge in meshes.SelectMany(MeshEdges))
						yield return edge;
				break;
			case ICadDbEntity meshable when StubMeshConverter.TryMesh(meshable, CadMatrix3D.Identity, out var mesh):
				foreach (var edge in MeshEdges(mesh))
					yield return edge;
				break;
		}
	}

	/// <summary>The edges of a mesh's faces, each once.</summary>
	internal static IEnumerable<(CadPoint3D Start, CadPoint3D End)> MeshEdges(Mesh mesh)
	{
		var seen = new HashSet<(int, int)>();
		for (var i = 0; i < mesh.Faces.Count; i += mesh.Faces[i] + 1)
			for (var k = 0; k < mesh.Faces[i]; k++)
			{
				var (a, b) = (mesh.Faces[i + 1 + k], mesh.Faces[i + 1 + (k + 1) % mesh.Faces[i]]);
				if (seen.Add((Math.Min(a, b), Math.Max(a, b))))
					yield return (mesh.Vertices[a], mesh.Vertices[b]);
			}
	}

	/// <summary>
	/// Points along a circle (closed: the last is the first) or an arc, in its plane: the plane's
	/// x axis follows the host's arbitrary axis rule.
	/// </summary>
	internal static List<CadPoint3D> Arc(StubDbObject entity, int segments)
	{
		var center = entity.Get<CadPoint3D>("Center");
		var radius = entity.Get<double>("Radius");
		var normal = Geometry.Unit(entity.Get<CadVector3D>("Normal"));
		var xAxis = Geometry.Unit(Math.Abs(normal.X) < 1.0 / 64 && Math.Abs(normal.Y) < 1.0 / 64
			? Geometry.Cross(new CadVector3D(0, 1, 0), normal) : Geometry.Cross(CadVector3D.ZAxis, normal));
		var yAxis = Geometry.Cross(normal, xAxis);
		var start = entity is StubArc ? entity.Get<double>("StartAngle") : 0;
		var sweep = entity is StubArc ? entity.Get<double>("EndAngle") - start : 2 * Math.PI;
		if (sweep <= 0)
			sweep += 2 * Math.PI;
		var steps = Math.Max(1, (int)Math.Ceiling(segments * sweep / (2 * Math.PI)));
		return Enumerable.Range(0, steps + 1).Select(i => start + sweep * i / steps).Select(a =>
			Geometry.Add(Geometry.Add(center, Geometry.Scale(xAxis, radius * Math.Cos(a))), Geometry.Scale(yAxis, radius * Math.Sin(a)))).ToList();
	}

	internal static CadPoint3D Transform(CadMatrix3D m, CadPoint3D p) => new(
		m[0, 0] * p.X + m[0, 1] * p.Y + m[0, 2] * p.Z + m[0, 3],
		m[1, 0] * p.X + m[1, 1] * p.Y + m[1, 2] * p.Z + m[1, 3],
		m[2, 0] * p.X + m[2, 1] * p.Y + m[2, 2] * p.Z + m[2, 3]);
}
