using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// The layer table of the host database.
/// </summary>
[PublicAPI]
public interface IDbLayerTable : IDbSymbolTable
{
}
