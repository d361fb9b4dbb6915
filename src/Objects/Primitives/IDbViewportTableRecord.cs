using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A viewport table record of the host database.
/// </summary>
[PublicAPI]
public interface IDbViewportTableRecord : IDbSymbolTableRecord
{
}
