using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// The text style table of the host database.
/// </summary>
[PublicAPI]
public interface IDbTextStyleTable : IDbSymbolTable
{
}
