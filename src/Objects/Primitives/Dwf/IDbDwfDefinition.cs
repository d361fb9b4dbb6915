/*
 * DWF underlay definition that reports whether its file is DWFx.
 */
using Galmeria.CadInterop.Objects.Primitives.Dgn;

namespace Galmeria.CadInterop.Objects.Primitives.Dwf;

[PublicAPI]
public interface IDbDwfDefinition : IDbUnderlayDefinition
{
    bool IsDwFx { get; }
}
