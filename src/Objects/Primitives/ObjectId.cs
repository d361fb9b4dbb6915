using JetBrains.Annotations;
using Nanosoft.Common.CodeConventions.Attributes;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Identifier of an object in a CAD database, a handle the host gives out; the default value is the null id.
/// </summary>
[PublicAPI]
[ValueType]
public readonly struct ObjectId : IEquatable<ObjectId>
{
    private readonly nint _value;

    /// <summary>
    /// Made by the host adapter from its own identifier; zero gives the null id.
    /// </summary>
    internal ObjectId(nint value)
    {
        _value = value;
    }

    /// <summary>
    /// The host's identifier behind this id.
    /// </summary>
    internal nint Value => _value;

    /// <summary>
    /// True for the default value, which points at no object.
    /// </summary>
    public bool IsNull => _value == 0;

    public static bool operator ==(ObjectId left, ObjectId right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(ObjectId left, ObjectId right)
    {
        return !left.Equals(right);
    }

    public bool Equals(ObjectId other)
    {
        return _value == other._value;
    }

    public override bool Equals(object obj)
    {
        return obj is ObjectId other && Equals(other);
    }

    public override int GetHashCode()
    {
        return _value.GetHashCode();
    }

    /// <summary>
    /// Prints the host's identifier in hex, as logs show it.
    /// </summary>
    public override string ToString()
    {
        return IsNull ? "Null" : $"({_value:X})";
    }
}
