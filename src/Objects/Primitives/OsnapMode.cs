using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Object snap mode asked of an entity for its snap points. The numbers match the host's; 6 is not used.
/// </summary>
[PublicAPI]
public enum OsnapMode
{
    End = 1,
    Mid = 2,
    Center = 3,
    Node = 4,
    Quadrant = 5,
    Insertion = 7,
    Perpendicular = 8,
    Tangent = 9,
    Near = 10,
    Centroid = 11,
}
