using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Host context of the current drawing pass.
/// </summary>
[PublicAPI]
public interface IGiContext
{
}
