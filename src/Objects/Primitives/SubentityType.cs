using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Kind of subentity a subentity path points at. The numbers match the host's; 4 (the multiline cache) is not used here.
/// </summary>
[PublicAPI]
public enum SubentityType
{
    Null = 0,
    Face = 1,
    Edge = 2,
    Vertex = 3,
    /// <summary>
    /// The subentity is told by its graphics marker only.
    /// </summary>
    Class = 5,
}
