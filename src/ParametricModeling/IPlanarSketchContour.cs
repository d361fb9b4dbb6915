/*
 * Empty marker interface implemented by the circle and line sketch contours.
 */
namespace Galmeria.CadInterop.ParametricModeling;

public interface IPlanarSketchContour
{
}
