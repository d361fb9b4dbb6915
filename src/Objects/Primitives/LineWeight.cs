using JetBrains.Annotations;
using Nanosoft.Common.CodeConventions.Attributes;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A line weight in hundredths of a millimetre; the host's negative values stand for ByLayer (-1), ByBlock (-2) and the
/// default weight (-3). The default value is a weight of 0.
/// </summary>
[PublicAPI]
[ValueType]
public readonly struct LineWeight : IEquatable<LineWeight>
{
    /// <summary>
    /// Makes a line weight from the host's number; the number is not checked against the weights the host offers.
    /// </summary>
    public LineWeight(short value)
    {
        Value = value;
    }

    /// <summary>
    /// The weight in hundredths of a millimetre, or the host's negative code.
    /// </summary>
    public short Value { get; }

    public static bool operator ==(LineWeight left, LineWeight right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(LineWeight left, LineWeight right)
    {
        return !left.Equals(right);
    }

    public bool Equals(LineWeight other)
    {
        return Value == other.Value;
    }

    public override bool Equals(object obj)
    {
        return obj is LineWeight other && Equals(other);
    }

    public override int GetHashCode()
    {
        return Value.GetHashCode();
    }
}
