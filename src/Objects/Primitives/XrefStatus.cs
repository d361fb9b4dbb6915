using Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableRecordEntries;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
///     Indicates whether the external reference block definition has been resolved.
///     Returned by the methods in <see cref="CadDbBlockTableRecordEntry" />.
/// </summary>
[PublicAPI]
public enum XrefStatus
{
    /// <summary>
    ///     This block definition is not an external reference.
    /// </summary>
    NotAnXref = 0,

    /// <summary>
    ///     Resolved external references.
    /// </summary>
    Resolved,

    /// <summary>
    ///     Unloaded external references.
    /// </summary>
    Unloaded,

    /// <summary>
    ///     Unreferenced external references.
    /// </summary>
    Unreferenced,

    /// <summary>
    ///     External reference to a file which could not be found.
    /// </summary>
    FileNotFound,

    /// <summary>
    ///     Unresolved external references.
    /// </summary>
    Unresolved
}
