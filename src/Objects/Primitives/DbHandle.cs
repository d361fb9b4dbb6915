using JetBrains.Annotations;
using Nanosoft.Common.CodeConventions.Attributes;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Persistent handle of a database object (kept in the drawing file, unlike <see cref="ObjectId"/>); the default value is the null handle.
/// </summary>
[PublicAPI]
[ValueType]
public readonly struct DbHandle : IEquatable<DbHandle>
{
    private readonly ulong _value;

    /// <summary>
    /// Made by the host adapter from the handle's number.
    /// </summary>
    internal DbHandle(ulong value)
    {
        _value = value;
    }

    /// <summary>
    /// The handle's number.
    /// </summary>
    internal ulong Value => _value;

    public static bool operator ==(DbHandle left, DbHandle right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(DbHandle left, DbHandle right)
    {
        return !left.Equals(right);
    }

    public bool Equals(DbHandle other)
    {
        return _value == other._value;
    }

    public override bool Equals(object obj)
    {
        return obj is DbHandle other && Equals(other);
    }

    public override int GetHashCode()
    {
        return _value.GetHashCode();
    }

    /// <summary>
    /// Prints the number in hex, the way drawings show handles.
    /// </summary>
    public override string ToString()
    {
        return _value.ToString("X");
    }
}
