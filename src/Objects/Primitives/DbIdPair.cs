using JetBrains.Annotations;
using Nanosoft.Common.CodeConventions.Attributes;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// One entry of an id mapping made by a deep clone or wblock: the id of an object in the source database and the id of
/// its copy in the destination database.
/// </summary>
[PublicAPI]
[ValueType]
public readonly struct DbIdPair : IEquatable<DbIdPair>
{
    internal DbIdPair(ObjectId key, ObjectId value)
    {
        Key = key;
        Value = value;
    }

    /// <summary>
    /// The id in the source database.
    /// </summary>
    public ObjectId Key { get; }

    /// <summary>
    /// The id of the copy in the destination database.
    /// </summary>
    public ObjectId Value { get; }

    public static bool operator ==(DbIdPair left, DbIdPair right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(DbIdPair left, DbIdPair right)
    {
        return !left.Equals(right);
    }

    public bool Equals(DbIdPair other)
    {
        return Key == other.Key && Value == other.Value;
    }

    public override bool Equals(object obj)
    {
        return obj is DbIdPair other && Equals(other);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(Key, Value);
    }
}
