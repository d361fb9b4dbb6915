using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// The definition of an underlay file in the host database: the common base of DGN and DWF definitions.
/// </summary>
[PublicAPI]
public interface IDbUnderlayDefinition : ICadDbObject
{
}
