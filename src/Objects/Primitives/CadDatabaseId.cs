/*
 * Opaque identity for a database, backed by a Guid generated when each instance is created. Two
 * ids are equal when they are the same instance or share the Guid; hashing and ToString both use
 * that Guid.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

[PublicAPI]
public sealed class CadDatabaseId : IEquatable<CadDatabaseId>
{
    readonly Guid _id = Guid.NewGuid();

    internal CadDatabaseId()
    {
    }

    public bool Equals(CadDatabaseId? other)
    {
        if (other == null)
        {
            return false;
        }

        return ReferenceEquals(this, other) || _id.Equals(other._id);
    }

    public override bool Equals(object? obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is CadDatabaseId other && Equals(other);
    }

    public override int GetHashCode() => _id.GetHashCode();

    public override string ToString() => _id.ToString();
}
