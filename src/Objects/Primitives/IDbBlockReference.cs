using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A block reference (insert) entity of the host.
/// </summary>
[PublicAPI]
public interface IDbBlockReference : ICadDbEntity
{
}
