using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// The parameters with which the host opens a document.
/// </summary>
[PublicAPI]
public interface IDocOpenParams
{
}
