/*
 * Identifier position relative to the boundary, each with or without a leader.
 */
namespace Galmeria.CadInterop.Objects.Primitives.DetailSymbol;

[PublicAPI]
public enum IdentifierPlacement
{
    OutsideBoundary = 0,

    OutsideBoundaryWithLeader = 1,

    OnBoundary = 2,

    OnBoundaryWithLeader = 3
}
