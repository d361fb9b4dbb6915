using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Host viewport that an object is being drawn into.
/// </summary>
[PublicAPI]
public interface IGiViewport
{
}
