namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbPolygonMeshEntries;

/// <summary>
/// The factory of the entries that add vertices to a polygon mesh. Its provider hands it out; nothing in the library creates entries through it yet.
/// </summary>
internal sealed class DbPolygonMeshEntryFactory;
