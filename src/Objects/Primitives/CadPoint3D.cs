using JetBrains.Annotations;
using Nanosoft.Common.CodeConventions.Attributes;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A point in 3D space (world or other coordinates, as the member that takes it says).
/// </summary>
[PublicAPI]
[ValueType]
public readonly struct CadPoint3D : IEquatable<CadPoint3D>
{
    /// <summary>
    /// The origin (0, 0, 0); the same as the default value.
    /// </summary>
    public static CadPoint3D Zero => default;

    public CadPoint3D(double x, double y, double z)
    {
        X = x;
        Y = y;
        Z = z;
    }

    public double X { get; }

    public double Y { get; }

    public double Z { get; }

    public static bool operator ==(CadPoint3D left, CadPoint3D right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(CadPoint3D left, CadPoint3D right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Exact comparison of the coordinates, with no tolerance.
    /// </summary>
    public bool Equals(CadPoint3D other)
    {
        return X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);
    }

    public override bool Equals(object obj)
    {
        return obj is CadPoint3D other && Equals(other);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(X, Y, Z);
    }

    public override string ToString()
    {
        return FormattableString.Invariant($"({X}, {Y}, {Z})");
    }
}
