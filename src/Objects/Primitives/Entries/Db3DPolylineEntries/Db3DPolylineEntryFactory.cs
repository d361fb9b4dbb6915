namespace Galmeria.CadInterop.Objects.Primitives.Entries.Db3DPolylineEntries;

/// <summary>
/// The factory of the entries that add vertices to a 3D polyline. Its provider hands it out; nothing in the library creates entries through it yet.
/// </summary>
internal sealed class Db3DPolylineEntryFactory;
