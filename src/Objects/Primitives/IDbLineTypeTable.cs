using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// The linetype table of the host database.
/// </summary>
[PublicAPI]
public interface IDbLineTypeTable : IDbSymbolTable
{
}
