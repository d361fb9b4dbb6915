using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// The object context (annotation scale) manager of a host database.
/// </summary>
[PublicAPI]
public interface IDbObjectContextManager
{
}
