using JetBrains.Annotations;
using Nanosoft.Common.CodeConventions.Attributes;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// An infinite plane in 3D space, given by a point on it and its normal.
/// </summary>
[PublicAPI]
[ValueType]
public readonly struct CadPlane : IEquatable<CadPlane>
{
    /// <summary>
    /// The normal is kept as given; it is not made unit length.
    /// </summary>
    public CadPlane(CadPoint3D origin, CadVector3D normal)
    {
        Origin = origin;
        Normal = normal;
    }

    /// <summary>
    /// A point on the plane.
    /// </summary>
    public CadPoint3D Origin { get; }

    /// <summary>
    /// The direction perpendicular to the plane.
    /// </summary>
    public CadVector3D Normal { get; }

    public static bool operator ==(CadPlane left, CadPlane right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(CadPlane left, CadPlane right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Compares the stored point and normal exactly: the same plane given by another point is not equal.
    /// </summary>
    public bool Equals(CadPlane other)
    {
        return Origin.Equals(other.Origin) && Normal.Equals(other.Normal);
    }

    public override bool Equals(object obj)
    {
        return obj is CadPlane other && Equals(other);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(Origin, Normal);
    }
}
