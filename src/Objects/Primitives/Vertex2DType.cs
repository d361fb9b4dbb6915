using Galmeria.CadInterop.Objects.Primitives.Entries.Db3DPolylineEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbPolyFaceMeshEntries;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Only Vertex2D is editable; the spline and curve fit kinds are documented as non-editable.
/// </summary>
[PublicAPI]
public enum Vertex2DType
{
    /// <summary>
    ///     Usually used by <see cref="CadDbPolyline"/>.
    ///     Also used by <see cref="CadDbPolyFaceMeshVertexEntry"/>.
    /// </summary>
    Vertex2D = 0,

    /// <summary>
    ///     Non-editable.
    /// </summary>
    SplineCtlVertex2D = 1,

    /// <summary>
    ///     Non-editable.
    /// </summary>
    SplineFitVertex2D = 2,

    /// <summary>
    ///     Non-editable.
    /// </summary>
    CurveFitVertex2D = 3
}
