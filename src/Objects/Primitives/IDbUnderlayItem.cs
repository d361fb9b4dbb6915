using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// An item (sheet or model) of an underlay file.
/// </summary>
[PublicAPI]
public interface IDbUnderlayItem
{
}
