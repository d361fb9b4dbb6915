namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableEntries;

/// <summary>
/// The factory of the entries that add block table records to a block table. Its provider hands it out; nothing in the library creates entries through it yet.
/// </summary>
internal sealed class DbBlockTableEntryFactory;
