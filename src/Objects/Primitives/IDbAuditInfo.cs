using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// The state and the options of an audit of a host database.
/// </summary>
[PublicAPI]
public interface IDbAuditInfo
{
}
