using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A 3D solid (ACIS body) entity of the host.
/// </summary>
[PublicAPI]
public interface IDb3DSolid : ICadDbEntity
{
}
