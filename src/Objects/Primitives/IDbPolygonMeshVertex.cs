using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A vertex of a polygon mesh.
/// </summary>
[PublicAPI]
public interface IDbPolygonMeshVertex : IDbVertex
{
}
