using System;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.MLine;

/// <summary>Interface of multilines object.</summary>
[PublicAPI]
public interface IDbMLine : ICadDbEntity
{
    /// <summary>The description of the mline according to how it is applied in the mlstyle dictionary.</summary>
    ObjectId Style { get; set; }

    /// <summary>Justification of the mline's vertex positions. The justification only actually takes effect after the localized
    /// vertices have been recomputed, which is likely upon moving a vertex point or forc(since this class is like a polyline for
    /// object editing). The justification is an offset that, when greater than zero, tends the mline toward the top of the shape,
    /// when less than zero tends it toward the bottom of the shape, and when zero is equally offset in both directions from path
    /// of its vertices. Thus, the mline 's first vertex is a reference point and the justification pulls the mline toward the right
    /// (greater than 0.0) or the left (less than 0.0) of the first vertex.</summary>
    Char Justification { get; set; }

    /// <summary>Scale of the mline.</summary>
    Double Scale { get; set; }

    /// <summary>The normal direction of the mline. VX = 1, VY = compute UP(0, 1, 0) dot normal, VZ = compute UP(0, 0, 1) dot normal.</summary>
    CadVector3D Normal { get; set; }

    /// <summary>Specifies whether the mline is closed or not.</summary>
    Boolean ClosedMLine { get; set; }

    /// <summary>True if the start caps are suppressed.</summary>
    Boolean SuppressStartCaps { get; set; }

    /// <summary>True if the end caps are suppressed.</summary>
    Boolean SuppressEndCaps { get; set; }

    /// <summary>Count of the vertices. Equivalent to DbPolyline_getNumVerts.</summary>
    Int32 NumVertices { get; }

    /// <summary>Method is used to construct a MLine as vertices are added OR after extracting data from a dxf/dwg file.</summary>
    /// <param name="newVertex">The next vertex in the line.</param>
    void AppendSeg(CadPoint3D newVertex);

    /// <summary>Removes the last segment from the MLine object (equivalent to DbPolyline::removeVertexAt on the last index).</summary>
    CadPoint3D RemoveLastSeg();

    /// <summary>Change the specified vertex to the new position (equivalent to DbPolyline::setPointAt).</summary>
    /// <param name="index">The vertex index.</param>
    /// <param name="newPosition">The new position.</param>
    void MoveVertexAt(Int32 index, CadPoint3D newPosition);

    /// <summary>Determines whether the given point (expressed in object CS) is to the left of the mline.</summary>
    /// <param name="point">Position of a point relative to the mline.</param>
    /// <returns>1 to indicate is to the left, -1 to indicate it is to the right, and 0 to indicate indefinite.</returns>
    Int32 Element(CadPoint3D point);

    /// <summary>Gets the vertex of the desired index (and expects the index to range from zero to NumVertices()-1).</summary>
    /// <param name="index">The wanted index.</param>
    /// <returns>Vertex position (equivalent to DbPolyline::getPointAt).</returns>
    CadPoint3D VertexAt(Int32 index);

    /// <summary>Gets minimum angle between segments.</summary>
    /// <param name="index">The vertex index.</param>
    /// <returns>The minimum angle.</returns>
    CadVector3D AxisAt(Int32 index);

    /// <summary>Gets swept angle between segments.</summary>
    /// <param name="index">The vertex index.</param>
    /// <returns>The swept angle.</returns>
    CadVector3D MiterAt(Int32 index);

    /// <summary>Gets desired index's params (which is an array of n length of MLineSegment pointers, where n = #elements in the
    /// ctor'ing MLineStyle with style/color).</summary>
    /// <param name="index">The vertex index.</param>
    /// <returns>The segment parameters.</returns>
    [NotNull]
    [ItemNotNull]
    MLineSegment[] GetParametersAt(Int32 index);

    /// <summary>The MLine object makes a copy of the params so the client is allowed to call this method with an array on the stack.</summary>
    /// <param name="index">The vertex index.</param>
    /// <param name="params">The array of the element parameters.</param>
    void SetParametersAt(Int32 index, [NotNull] [ItemNotNull] MLineSegment[] @params);

    /// <summary>Gets the point of the mline closest to the given point.</summary>
    /// <param name="givenPoint">Parameter, given point in mline.</param>
    /// <param name="extend">Given to BG::MLine::closestPointTo to project past the end of path.</param>
    /// <param name="excludeCaps">True if should exclude caps, false to include.</param>
    CadPoint3D GetClosestPointTo(CadPoint3D givenPoint, Boolean extend, Boolean excludeCaps = false);

    /// <summary>Gets the point of the mline closest to the given point.</summary>
    /// <param name="givenPoint">Parameter, given point in mline.</param>
    /// <param name="normal">The normal direction.</param>
    /// <param name="extend">Given to BG::MLine::closestPointTo to project past the end of path.</param>
    /// <param name="excludeCaps">True if should exclude caps, false to include.</param>
    CadPoint3D GetClosestPointTo(CadPoint3D givenPoint, CadVector3D normal, Boolean extend, Boolean excludeCaps = false);

    /// <summary>Gets the mline's plane.</summary>
    CadPlane GetPlane();
}
