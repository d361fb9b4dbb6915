using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A point entity of the host.
/// </summary>
[PublicAPI]
public interface IDbPoint : ICadDbEntity
{
}
