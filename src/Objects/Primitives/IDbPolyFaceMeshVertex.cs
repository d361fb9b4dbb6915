using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A vertex of a polyface mesh.
/// </summary>
[PublicAPI]
public interface IDbPolyFaceMeshVertex : IDbVertex
{
}
