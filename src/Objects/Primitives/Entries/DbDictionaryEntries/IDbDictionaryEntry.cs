namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbDictionaryEntries;

/// <summary>
/// Entry that sets its object into a dictionary under one key.
/// </summary>
[PublicAPI]
public interface IDbDictionaryEntry<out T> : ICadDbEntry<T>
    where T : class, ICadDbObject
{
}
