using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Host traits (color, layer, line type and so on) applied to the geometry drawn next.
/// </summary>
[PublicAPI]
public interface IGiSubEntityTraits
{
}
