using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Graphics marker: the number an entity draws under a part of its graphics so that a pick can tell which subentity was hit.
/// A reference type (callers check it for null); two markers with the same number are equal.
/// </summary>
[PublicAPI]
public sealed class GsMarker : IEquatable<GsMarker>
{
    public GsMarker(nint value)
    {
        Value = value;
    }

    /// <summary>
    /// The marker's number.
    /// </summary>
    public nint Value { get; }

    public static bool operator ==([CanBeNull] GsMarker left, [CanBeNull] GsMarker right)
    {
        return Equals(left, right);
    }

    public static bool operator !=([CanBeNull] GsMarker left, [CanBeNull] GsMarker right)
    {
        return !Equals(left, right);
    }

    public bool Equals([CanBeNull] GsMarker other)
    {
        return other is not null && Value == other.Value;
    }

    public override bool Equals(object obj)
    {
        return obj is GsMarker other && Equals(other);
    }

    public override int GetHashCode()
    {
        return Value.GetHashCode();
    }

    public override string ToString()
    {
        return Value.ToString();
    }
}
