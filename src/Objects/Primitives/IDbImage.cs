using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// An image entity of the host: the common base of raster images.
/// </summary>
[PublicAPI]
public interface IDbImage : ICadDbEntity
{
}
