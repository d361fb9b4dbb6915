/*
 * DGN underlay definition whose xref depth is set through a method.
 */
namespace Galmeria.CadInterop.Objects.Primitives.Dgn;

[PublicAPI]
public interface IDbDgnReference : IDbUnderlayDefinition
{
    void SetXrefDepth(int depth);
}
