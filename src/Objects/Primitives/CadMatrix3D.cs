using JetBrains.Annotations;
using Nanosoft.Common.CodeConventions.Attributes;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A 4x4 transformation matrix of 3D space, row-major, acting on column vectors (the translation is in the last column).
/// Holds sixteen doubles and nothing else, so it can cross to native code as is.
/// </summary>
[PublicAPI]
[ValueType]
public readonly struct CadMatrix3D : IEquatable<CadMatrix3D>
{
    private readonly double _m00;
    private readonly double _m01;
    private readonly double _m02;
    private readonly double _m03;
    private readonly double _m10;
    private readonly double _m11;
    private readonly double _m12;
    private readonly double _m13;
    private readonly double _m20;
    private readonly double _m21;
    private readonly double _m22;
    private readonly double _m23;
    private readonly double _m30;
    private readonly double _m31;
    private readonly double _m32;
    private readonly double _m33;

    /// <summary>
    /// The matrix that changes nothing. Note that the default value is the zero matrix, not this one.
    /// </summary>
    public static CadMatrix3D Identity => new([
        1, 0, 0, 0,
        0, 1, 0, 0,
        0, 0, 1, 0,
        0, 0, 0, 1,
    ]);

    /// <summary>
    /// Takes the sixteen elements row by row.
    /// </summary>
    public CadMatrix3D(ReadOnlySpan<double> elements)
    {
        if (elements.Length != 16)
        {
            throw new ArgumentException("A 3D matrix has 16 elements.", nameof(elements));
        }

        _m00 = elements[0];
        _m01 = elements[1];
        _m02 = elements[2];
        _m03 = elements[3];
        _m10 = elements[4];
        _m11 = elements[5];
        _m12 = elements[6];
        _m13 = elements[7];
        _m20 = elements[8];
        _m21 = elements[9];
        _m22 = elements[10];
        _m23 = elements[11];
        _m30 = elements[12];
        _m31 = elements[13];
        _m32 = elements[14];
        _m33 = elements[15];
    }

    /// <summary>
    /// The element at the given row and column, both from 0 to 3.
    /// </summary>
    public double this[int row, int column]
    {
        get
        {
            if ((uint)row > 3)
            {
                throw new ArgumentOutOfRangeException(nameof(row));
            }

            if ((uint)column > 3)
            {
                throw new ArgumentOutOfRangeException(nameof(column));
            }

            return (row * 4 + column) switch
            {
                0 => _m00,
                1 => _m01,
                2 => _m02,
                3 => _m03,
                4 => _m10,
                5 => _m11,
                6 => _m12,
                7 => _m13,
                8 => _m20,
                9 => _m21,
                10 => _m22,
                11 => _m23,
                12 => _m30,
                13 => _m31,
                14 => _m32,
                15 => _m33,
                _ => throw new InvalidOperationException(),
            };
        }
    }

    public static bool operator ==(CadMatrix3D left, CadMatrix3D right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(CadMatrix3D left, CadMatrix3D right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Exact comparison of all sixteen elements, with no tolerance.
    /// </summary>
    public bool Equals(CadMatrix3D other)
    {
        return _m00.Equals(other._m00) &&
               _m01.Equals(other._m01) &&
               _m02.Equals(other._m02) &&
               _m03.Equals(other._m03) &&
               _m10.Equals(other._m10) &&
               _m11.Equals(other._m11) &&
               _m12.Equals(other._m12) &&
               _m13.Equals(other._m13) &&
               _m20.Equals(other._m20) &&
               _m21.Equals(other._m21) &&
               _m22.Equals(other._m22) &&
               _m23.Equals(other._m23) &&
               _m30.Equals(other._m30) &&
               _m31.Equals(other._m31) &&
               _m32.Equals(other._m32) &&
               _m33.Equals(other._m33);
    }

    public override bool Equals(object obj)
    {
        return obj is CadMatrix3D other && Equals(other);
    }

    public override int GetHashCode()
    {
        var hash = new HashCode();
        hash.Add(_m00);
        hash.Add(_m01);
        hash.Add(_m02);
        hash.Add(_m03);
        hash.Add(_m10);
        hash.Add(_m11);
        hash.Add(_m12);
        hash.Add(_m13);
        hash.Add(_m20);
        hash.Add(_m21);
        hash.Add(_m22);
        hash.Add(_m23);
        hash.Add(_m30);
        hash.Add(_m31);
        hash.Add(_m32);
        hash.Add(_m33);
        return hash.ToHashCode();
    }
}
