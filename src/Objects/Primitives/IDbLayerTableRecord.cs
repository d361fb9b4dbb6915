using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A layer of the host database.
/// </summary>
[PublicAPI]
public interface IDbLayerTableRecord : IDbSymbolTableRecord
{
}
