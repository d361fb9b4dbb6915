using Galmeria.CadInterop.Objects.Primitives.Entries.Db3DPolylineEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbPolygonMeshEntries;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Only Simple is editable; Control and Fit vertices are documented as non-editable.
/// </summary>
[PublicAPI]
public enum Vertex3DType
{
    /// <summary>
    ///     Usually used by <see cref="CadDb3DPolyline"/>.
    ///     Also used by <see cref="CadDbPolygonMeshVertexEntry"/>.
    /// </summary>
    Simple = 0,

    /// <summary>
    ///     Non-editable.
    /// </summary>
    Control = 1,

    /// <summary>
    ///     Non-editable.
    /// </summary>
    Fit = 2
}
