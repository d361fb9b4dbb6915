using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// The dimension style table of the host database.
/// </summary>
[PublicAPI]
public interface IDbDimStyleTable : IDbSymbolTable
{
}
