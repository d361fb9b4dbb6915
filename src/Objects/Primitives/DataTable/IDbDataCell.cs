using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.DataTable;

/// <summary>
/// A cell of a data table of the host.
/// </summary>
[PublicAPI]
public interface IDbDataCell
{
}
