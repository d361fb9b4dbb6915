using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Host controller that receives the selection markers of an entity.
/// </summary>
[PublicAPI]
public interface IGsMarkerController
{
}
