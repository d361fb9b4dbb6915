using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A polygon (M x N) mesh entity of the host.
/// </summary>
[PublicAPI]
public interface IDbPolygonMesh : ICadDbEntity
{
}
