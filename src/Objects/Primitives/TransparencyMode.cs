using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Where a transparency value comes from: its own alpha, the layer or the block. ByLayer is 0, so a default transparency follows its layer.
/// </summary>
[PublicAPI]
public enum TransparencyMode
{
    ByLayer = 0,
    ByBlock = 1,
    ByAlpha = 2,
}
