using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Whether an entity lies in a plane, and of what kind that plane is. The numbers match the host's.
/// </summary>
[PublicAPI]
public enum Planarity
{
    NonPlanar = 0,
    Planar = 1,
    /// <summary>
    /// The entity is a line: any plane through it will do.
    /// </summary>
    Linear = 2,
}
