using Galmeria.CadInterop.Objects.Primitives.Entries.DbPolyFaceMeshEntries;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
///     See <see cref="CadDbPolyFaceMeshEntry.UpdateMesh(VisualStyleType)" />.
///     <see cref="CadDbPolyFaceMeshEntry.AddHidingFaceThroughHole" /> can be followed either by
///     setting the <see cref="CadDbPolyFaceMeshEntry.VisualStyleType" /> through AutoCAD
///     or this can be set programmatically.
///     The setter for <see cref="CadDbPolyFaceMeshEntry.VisualStyleType" /> does this.
/// </summary>
[PublicAPI]
public enum VisualStyleType
{
    /// <summary>
    /// Values run 0 to 2; Full is the default value of the enum.
    /// </summary>
    Full = 0,
    Face = 1,
    Edge = 2
}
