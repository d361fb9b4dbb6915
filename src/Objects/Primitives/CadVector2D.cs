using JetBrains.Annotations;
using Nanosoft.Common.CodeConventions.Attributes;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A vector (direction and length) in a plane; also used for 2D sizes and scales.
/// </summary>
[PublicAPI]
[ValueType]
public readonly struct CadVector2D : IEquatable<CadVector2D>
{
    public CadVector2D(double x, double y)
    {
        X = x;
        Y = y;
    }

    public double X { get; }

    public double Y { get; }

    public static bool operator ==(CadVector2D left, CadVector2D right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(CadVector2D left, CadVector2D right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Exact comparison of the components, with no tolerance.
    /// </summary>
    public bool Equals(CadVector2D other)
    {
        return X.Equals(other.X) && Y.Equals(other.Y);
    }

    public override bool Equals(object obj)
    {
        return obj is CadVector2D other && Equals(other);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(X, Y);
    }

    public override string ToString()
    {
        return FormattableString.Invariant($"({X}, {Y})");
    }
}
