using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A polyface mesh entity of the host, made of vertices and face records.
/// </summary>
[PublicAPI]
public interface IDbPolyFaceMesh : ICadDbEntity
{
}
