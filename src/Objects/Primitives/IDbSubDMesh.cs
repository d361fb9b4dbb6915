using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A subdivision mesh entity of the host.
/// </summary>
[PublicAPI]
public interface IDbSubDMesh : ICadDbEntity
{
}
