using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// The id map of a deep clone or wblock operation: pairs of original and cloned object ids.
/// </summary>
[PublicAPI]
public interface IDbIdMapping : IEnumerable<DbIdPair>
{
    /// <summary>
    /// The database the objects are cloned from.
    /// </summary>
    [NotNull]
    CadDatabaseId OriginalDatabase { get; }

    /// <summary>
    /// The database the objects are cloned into.
    /// </summary>
    [NotNull]
    CadDatabaseId DestinationDatabase { get; }
}
