using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// The block table of the host database.
/// </summary>
[PublicAPI]
public interface IDbBlockTable : IDbSymbolTable
{
    /// <summary>
    /// Returns the id of the model space block table record.
    /// </summary>
    ObjectId SpaceRecordId();
}
