using JetBrains.Annotations;
using Nanosoft.Common.CodeConventions.Attributes;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A point in a plane. Holds two doubles and nothing else, so it can cross to native code as is.
/// </summary>
[PublicAPI]
[ValueType]
public readonly struct CadPoint2D : IEquatable<CadPoint2D>
{
    private readonly double _x;
    private readonly double _y;

    public CadPoint2D(double x, double y)
    {
        _x = x;
        _y = y;
    }

    public double X => _x;

    public double Y => _y;

    public static bool operator ==(CadPoint2D left, CadPoint2D right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(CadPoint2D left, CadPoint2D right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Exact comparison of the coordinates, with no tolerance.
    /// </summary>
    public bool Equals(CadPoint2D other)
    {
        return _x.Equals(other._x) && _y.Equals(other._y);
    }

    public override bool Equals(object obj)
    {
        return obj is CadPoint2D other && Equals(other);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(_x, _y);
    }

    public override string ToString()
    {
        return FormattableString.Invariant($"({_x}, {_y})");
    }
}
