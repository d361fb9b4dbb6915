namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableRecordEntries;

/// <summary>
/// Entry that appends its entity to a block table record.
/// </summary>
[PublicAPI]
public interface IDbBlockTableRecordEntry<out T> : ICadDbEntry<T>
    where T : class, ICadDbEntity
{
}
