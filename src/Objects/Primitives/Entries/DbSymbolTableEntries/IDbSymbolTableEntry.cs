namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbSymbolTableEntries;

/// <summary>
/// Entry that adds its record to a symbol table.
/// </summary>
[PublicAPI]
public interface IDbSymbolTableEntry<out T> : ICadDbEntry<T>
    where T : class, IDbSymbolTableRecord
{
}
