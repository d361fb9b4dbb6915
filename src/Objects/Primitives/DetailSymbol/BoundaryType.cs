/*
 * Shape of a detail symbol's boundary, read through IDbDetailSymbol.BoundaryType.
 */
namespace Galmeria.CadInterop.Objects.Primitives.DetailSymbol;

[PublicAPI]
public enum BoundaryType
{
    CircularBoundary = 0,

    RectangularBoundary = 1,

    CustomBoundary = 2
}
