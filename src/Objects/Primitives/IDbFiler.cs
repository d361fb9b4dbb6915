using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A filer of the host: reads and writes the fields of a database object.
/// </summary>
[PublicAPI]
public interface IDbFiler
{
}
