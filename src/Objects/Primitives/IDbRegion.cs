using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A region entity of the host: a bounded planar area.
/// </summary>
[PublicAPI]
public interface IDbRegion : ICadDbEntity
{
}
