/*
 * Sketch contour given as an ordered list of 3D points; the list is null-checked and stored by
 * reference, and it may be empty.
 */
using Galmeria.CadInterop.Objects.Primitives;

using JetBrains.Annotations;

using Guard;

namespace Galmeria.CadInterop.ParametricModeling;

[PublicAPI]
public sealed class PolylinePlanarSketchContour : IPlanarSketchContour
{
    public PolylinePlanarSketchContour([NotNull] IReadOnlyList<CadPoint3D> points)
    {
        Guard.ThrowIf.Argument.IsNull(points);

        Points = points;
    }

    [NotNull]
    public IReadOnlyList<CadPoint3D> Points { get; }
}
