using JetBrains.Annotations;
using Nanosoft.Common.CodeConventions.Attributes;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A vector (direction and length) in 3D space.
/// </summary>
[PublicAPI]
[ValueType]
public readonly struct CadVector3D : IEquatable<CadVector3D>
{
    /// <summary>
    /// The unit vector along X, (1, 0, 0).
    /// </summary>
    public static CadVector3D XAxis => new(1, 0, 0);

    /// <summary>
    /// The unit vector along Z, (0, 0, 1).
    /// </summary>
    public static CadVector3D ZAxis => new(0, 0, 1);

    public CadVector3D(double x, double y, double z)
    {
        X = x;
        Y = y;
        Z = z;
    }

    public double X { get; }

    public double Y { get; }

    public double Z { get; }

    public static bool operator ==(CadVector3D left, CadVector3D right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(CadVector3D left, CadVector3D right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Exact comparison of the components, with no tolerance.
    /// </summary>
    public bool Equals(CadVector3D other)
    {
        return X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);
    }

    public override bool Equals(object obj)
    {
        return obj is CadVector3D other && Equals(other);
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
