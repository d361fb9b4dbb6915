using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A record of a symbol table of the host database.
/// </summary>
[PublicAPI]
public interface IDbSymbolTableRecord : ICadDbObject
{
}
