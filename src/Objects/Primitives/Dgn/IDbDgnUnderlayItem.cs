/*
 * Per-item DGN underlay flags for master units and raster references.
 */
namespace Galmeria.CadInterop.Objects.Primitives.Dgn;

[PublicAPI]
public interface IDbDgnUnderlayItem : IDbUnderlayItem
{
    bool UseMasterUnits { get; set; }

    bool ShowRasterRef { get; set; }
}
