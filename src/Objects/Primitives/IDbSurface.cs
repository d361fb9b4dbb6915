using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A surface entity of the host.
/// </summary>
[PublicAPI]
public interface IDbSurface : ICadDbEntity
{
}
