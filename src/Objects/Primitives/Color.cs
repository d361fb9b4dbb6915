using JetBrains.Annotations;
using Nanosoft.Common.CodeConventions.Attributes;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A CAD color: how it is given (<see cref="ColorMode"/>) and its value in that mode. The default value is ByLayer.
/// </summary>
[PublicAPI]
[ValueType]
public readonly struct Color : IEquatable<Color>
{
    /// <summary>
    /// Makes a color from its mode and value; the value is not checked against the mode.
    /// </summary>
    /// <param name="colorMode">How the color is given.</param>
    /// <param name="value">For <see cref="Primitives.ColorMode.ByACI"/>, <see cref="Primitives.ColorMode.ByPen"/> and
    /// <see cref="Primitives.ColorMode.ByDgnIndex"/> the index; for <see cref="Primitives.ColorMode.Own"/> the RGB value as 0xRRGGBB;
    /// unused (0) for the other modes.</param>
    public Color(ColorMode colorMode, int value)
    {
        ColorMode = colorMode;
        Value = value;
    }

    /// <summary>
    /// How the color is given.
    /// </summary>
    public ColorMode ColorMode { get; }

    /// <summary>
    /// The index or the RGB value, as the mode says.
    /// </summary>
    public int Value { get; }

    public static bool operator ==(Color left, Color right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Color left, Color right)
    {
        return !left.Equals(right);
    }

    public bool Equals(Color other)
    {
        return ColorMode == other.ColorMode && Value == other.Value;
    }

    public override bool Equals(object obj)
    {
        return obj is Color other && Equals(other);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(ColorMode, Value);
    }
}
