using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// An axis-aligned box in 3D space given by its smallest and largest corner, e.g. the geometric extents of an entity.
/// </summary>
[PublicAPI]
public sealed class DbExtents
{
    /// <summary>
    /// The box of zero size at the origin. Shared: the class is immutable.
    /// </summary>
    [NotNull]
    public static DbExtents Zero { get; } = new(CadPoint3D.Zero, CadPoint3D.Zero);

    /// <summary>
    /// The corners are kept as given; they are not checked or reordered.
    /// </summary>
    public DbExtents(CadPoint3D minPoint, CadPoint3D maxPoint)
    {
        MinPoint = minPoint;
        MaxPoint = maxPoint;
    }

    /// <summary>
    /// The corner with the smallest coordinates.
    /// </summary>
    public CadPoint3D MinPoint { get; }

    /// <summary>
    /// The corner with the largest coordinates.
    /// </summary>
    public CadPoint3D MaxPoint { get; }
}
