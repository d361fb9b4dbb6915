using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Host material mapper that places a material on an entity.
/// </summary>
[PublicAPI]
public interface IGiMapper
{
}
