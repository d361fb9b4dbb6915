/*
 * Holds one circle of a planar sketch as a center point and a radius, set once in the constructor
 * and never checked or changed.
 */
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.ParametricModeling;

[PublicAPI]
public sealed class CirclePlanarSketchContour : IPlanarSketchContour
{
    public CirclePlanarSketchContour(CadPoint3D center, double radius)
    {
        Center = center;
        Radius = radius;
    }

    public CadPoint3D Center { get; }

    public double Radius { get; }
}
