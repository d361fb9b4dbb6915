/*
 * Immutable description of a planar sketch: a Guid id, a name, a normal vector, two axis vectors
 * and a list of contours. Only the name and the contour list are null-checked. The vectors are
 * stored as passed, with no check for unit length or perpendicularity.
 */
using Galmeria.CadInterop.Objects.Primitives;

using JetBrains.Annotations;

using Guard;

namespace Galmeria.CadInterop.ParametricModeling;

[PublicAPI]
public sealed class PlanarSketch
{
    public PlanarSketch(
        Guid objectId,
        [NotNull] string name,
        CadVector3D normal,
        CadVector3D axis1,
        CadVector3D axis2,
        [NotNull] [ItemNotNull] IReadOnlyList<IPlanarSketchContour> contours)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(contours);

        ObjectId = objectId;
        Name = name;
        Normal = normal;
        Axis1 = axis1;
        Axis2 = axis2;
        Contours = contours;
    }

    public Guid ObjectId { get; }

    [NotNull]
    public string Name { get; }

    public CadVector3D Normal { get; }

    public CadVector3D Axis1 { get; }

    public CadVector3D Axis2 { get; }

    /// <summary>
    /// Items are typed by interface; PolylinePlanarSketchContour is one implementation.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    public IReadOnlyList<IPlanarSketchContour> Contours { get; }
}
