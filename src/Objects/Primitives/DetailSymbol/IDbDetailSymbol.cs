/*
 * Exposes a detail symbol's boundary shape and size, model-edge style, origin, direction, view
 * scales and identifier position, all read-only; IsOverriddenProperty tests a single
 * OverriddenProperty flag.
 */
namespace Galmeria.CadInterop.Objects.Primitives.DetailSymbol;

[PublicAPI]
public interface IDbDetailSymbol : IDbViewSymbol
{
    BoundaryType BoundaryType { get; }

    ModelEdge ModelEdgeType { get; }

    CadPoint3D Origin { get; }

    CadVector3D Direction { get; }

    CadVector2D BoundarySize { get; }

    CadPoint3D ModelEdgeOrigin { get; }

    double OwningViewScale { get; }

    double DetailViewScale { get; }

    CadVector3D ModelEdgeDirection { get; }

    CadPoint3D IdentifierPosition { get; }

    bool IsOverriddenProperty(OverriddenProperty property);

    bool DisplayIdentifier();
}
