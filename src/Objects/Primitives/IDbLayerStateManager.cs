using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// The layer state manager of a host database.
/// </summary>
[PublicAPI]
public interface IDbLayerStateManager
{
}
