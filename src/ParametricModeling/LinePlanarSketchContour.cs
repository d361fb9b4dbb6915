/*
 * Holds one straight segment of a planar sketch as start and end points set once in the
 * constructor; ToString prints both points with their own formatting.
 */
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.ParametricModeling;

[PublicAPI]
public sealed class LinePlanarSketchContour : IPlanarSketchContour
{
    public LinePlanarSketchContour(CadPoint3D startPoint, CadPoint3D endPoint)
    {
        StartPoint = startPoint;
        EndPoint = endPoint;
    }

    public CadPoint3D StartPoint { get; }

    public CadPoint3D EndPoint { get; }

    public override string ToString()
    {
        return $"{nameof(StartPoint)}: {StartPoint}, {nameof(EndPoint)}: {EndPoint}";
    }
}
