using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A symbol table of the host database: the common base of the block, layer, linetype, text style and dimension style tables.
/// </summary>
[PublicAPI]
public interface IDbSymbolTable : ICadDbObject
{
}
