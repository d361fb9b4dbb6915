using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.DataTable;

/// <summary>
/// A column of a data table of the host.
/// </summary>
[PublicAPI]
public interface IDbDataColumn
{
}
