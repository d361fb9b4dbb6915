using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// The entity that ends the vertex sequence of a polyline or a mesh.
/// </summary>
[PublicAPI]
public interface IDbSequenceEnd : ICadDbEntity
{
}
