using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A single-line text entity of the host.
/// </summary>
[PublicAPI]
public interface IDbText : ICadDbEntity
{
}
