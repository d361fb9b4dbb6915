/*
 * Settings for a DGN underlay definition: master units, xref depth and raster references.
 */
namespace Galmeria.CadInterop.Objects.Primitives.Dgn;

[PublicAPI]
public interface IDbDgnDefinition : IDbUnderlayDefinition
{
    bool UseMasterUnits { get; set; }

    int XrefDepth { get; set; }

    bool ShowRasterRef { get; set; }
}
