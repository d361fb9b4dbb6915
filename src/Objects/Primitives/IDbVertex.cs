using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A vertex entity of the host: the common base of the vertices of polylines and meshes.
/// </summary>
[PublicAPI]
public interface IDbVertex : ICadDbEntity
{
}
