/*
 * Lists the ways a color can be specified, numbered implicitly from ByLayer = 0 in declaration
 * order.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

[PublicAPI]
public enum ColorMode
{
    ByLayer,
    ByBlock,
    Own,
    ByACI,
    ByPen,
    Foreground,
    ByDgnIndex,
    None
}
