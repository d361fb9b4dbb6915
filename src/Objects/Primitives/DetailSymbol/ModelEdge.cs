/*
 * How a detail view's model edge is drawn: smooth variants or jagged.
 */
namespace Galmeria.CadInterop.Objects.Primitives.DetailSymbol;

[PublicAPI]
public enum ModelEdge
{
    Smooth = 0,

    SmoothWithBorder = 1,

    SmoothWithConnectionLine = 2,

    Jagged = 3
}
