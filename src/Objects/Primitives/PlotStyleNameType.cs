using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Where an entity's plot style name comes from. The numbers match the host's.
/// </summary>
[PublicAPI]
public enum PlotStyleNameType
{
    ByLayer = 0,
    ByBlock = 1,
    IsDictDefault = 2,
    ById = 3,
}
