using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A three- or four-sided 3D face entity of the host.
/// </summary>
[PublicAPI]
public interface IDbFace : ICadDbEntity
{
}
