using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A text style of the host database.
/// </summary>
[PublicAPI]
public interface IDbTextStyleTableRecord : IDbSymbolTableRecord
{
}
