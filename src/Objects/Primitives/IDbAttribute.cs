using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// An attribute entity of the host, attached to a block reference.
/// </summary>
[PublicAPI]
public interface IDbAttribute : ICadDbEntity
{
}
