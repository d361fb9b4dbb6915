namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbPolyFaceMeshEntries;

/// <summary>
/// The factory of the entries that add face records to a polyface mesh. Its provider hands it out; nothing in the library creates entries through it yet.
/// </summary>
internal sealed class DbPolyFaceMeshFaceEntryFactory;
