using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Host traits a drawable sets for itself before it is drawn.
/// </summary>
[PublicAPI]
public interface IGiDrawableTraits
{
}
