/*
 * Carries a viewport's world-to-eye matrix, its corner points, its pixel size per unit square and
 * its viewport id as an immutable value with member-wise equality. Equality, the operators and the
 * hash all use the same five members, so equal values hash alike and can serve as dictionary keys.
 */
using System;
using JetBrains.Annotations;
using Nanosoft.Common.CodeConventions.Attributes;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Свойства вида.
/// </summary>
[PublicAPI]
[ValueType]
public readonly struct ViewProps : IEquatable<ViewProps>
{
    public ViewProps(
        CadMatrix3D worldToEye,
        CadPoint2D vpLowerLeft,
        CadPoint2D vpUpperRight,
        CadPoint2D pixelInUnitSquare,
        nuint viewPortId)
    {
        WorldToEye = worldToEye;
        VpLowerLeft = vpLowerLeft;
        VpUpperRight = vpUpperRight;
        PixelInUnitSquare = pixelInUnitSquare;
        ViewPortId = viewPortId;
    }

    /// <summary>
    /// Матрица проекции.
    /// </summary>
    public CadMatrix3D WorldToEye { get; }

    /// <summary>
    /// Левый нижний угол.
    /// </summary>
    public CadPoint2D VpLowerLeft { get; }

    /// <summary>
    /// Правый верхний угол.
    /// </summary>
    public CadPoint2D VpUpperRight { get; }
 
    /// <summary>
    /// Размер пикселя в единичном квадрате.
    /// </summary>
    public CadPoint2D PixelInUnitSquare { get; }

    /// <summary>
    /// Id вида.
    /// </summary>
    public nuint ViewPortId { get; }

    public static bool operator ==(ViewProps left, ViewProps right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(ViewProps left, ViewProps right)
    {
        // Defined through ==, so the two operators cannot disagree.
        return !(left == right);
    }

    public bool Equals(ViewProps other)
    {
        // Compares each member with its own Equals, so matrix and point equality is whatever those
        // types define, and ViewPortId compares as a plain number.
        return WorldToEye.Equals(other.WorldToEye) &&
               VpLowerLeft.Equals(other.VpLowerLeft) &&
               VpUpperRight.Equals(other.VpUpperRight) &&
               PixelInUnitSquare.Equals(other.PixelInUnitSquare) &&
               ViewPortId.Equals(other.ViewPortId);
    }

    public override bool Equals(object? obj)
    {
        // Null or a boxed value of another type gives false instead of throwing.
        return obj is ViewProps other && Equals(other);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(WorldToEye, VpLowerLeft, VpUpperRight, PixelInUnitSquare, ViewPortId);
    }
}
