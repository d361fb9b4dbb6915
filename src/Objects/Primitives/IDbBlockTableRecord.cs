using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A block table record of the host database: a block definition or a space holding entities.
/// </summary>
[PublicAPI]
public interface IDbBlockTableRecord : IDbSymbolTableRecord
{
    /// <summary>
    /// Returns an iterator over the ids of the entities the record holds.
    /// </summary>
    [NotNull]
    IDbObjectEnumerable NewIterator();
}
