using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// An attribute definition entity of the host, kept in a block definition.
/// </summary>
[PublicAPI]
public interface IDbAttributeDefinition : ICadDbEntity
{
}
