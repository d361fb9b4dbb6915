// Stand-in CAD host: faces, meshes, solids, surfaces and regions. Not a CAD system.
using Galmeria.CadInterop.Objects.Primitives;

namespace Galmeria.Cad.Stub;

/// <summary>
/// The stand-in's mesh-like entities keep "Vertices" (points) and "Faces" (each face as its vertex
/// count, then that many indices into the vertices). Only a SubD mesh is made with them: the
/// library makes faces, polygon and polyface meshes, solids, surfaces and regions without geometry.
/// </summary>
internal sealed class StubSubDMesh : StubEntity, IDbSubDMeshInternal;
internal sealed class StubFace : StubEntity, IDbFaceInternal;
internal sealed class Stub3DSolid : StubEntity, IDb3DSolidInternal;
internal sealed class StubSurface : StubEntity, IDbSurfaceInternal;
internal sealed class StubRegion : StubEntity, IDbRegionInternal;

internal sealed class StubPolygonMesh : StubEntity, IDbPolygonMeshInternal;

internal sealed class StubPolyFaceMesh : StubEntity, IDbPolyFaceMeshInternal;

/// <summary>The vertices and face records the library makes for meshes: each keeps its arguments.</summary>
internal sealed class StubPolyFaceMeshVertex : StubEntity, IDbPolyFaceMeshVertexInternal;
internal sealed class StubPolygonMeshVertex : StubEntity, IDbPolygonMeshVertexInternal;
internal sealed class StubFaceRecord : StubEntity, IDbFaceRecordInternal;
