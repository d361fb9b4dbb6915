using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A dimension style of the host database.
/// </summary>
[PublicAPI]
public interface IDbDimStyleTableRecord : IDbSymbolTableRecord
{
}
