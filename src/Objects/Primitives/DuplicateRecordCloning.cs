using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// NotApplicable is 0, the default. The remaining members follow implicitly, so their order fixes
/// their values.
/// </summary>
[PublicAPI]
public enum DuplicateRecordCloning
{
    /// <summary>
    ///  Not applicable/unknown - record dependent.
    /// </summary>
    NotApplicable = 0,
    /// <summary>
    /// Ignore duplicate record (default).
    /// </summary>
    Ignore,
    /// <summary>
    /// Replace existing records with new duplicate records.
    /// </summary>
    Replace,
    /// <summary>
    /// Retain cloned record with an XREF-style name.
    /// </summary>
    XrefMangleName,
    /// <summary>
    /// Prefix name with "$0G$0$"
    /// </summary>
    MangleName,
    /// <summary>
    /// Remove "$0G$0$" prefix from name Used in the context of RuntimeXref.
    /// </summary>
    UnmangleName
}
