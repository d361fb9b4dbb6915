/*
 * Flags selecting which grid line properties apply; All = 0x3F is exactly the union of the six
 * single bits.
 */
using System;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

[PublicAPI]
[Flags]
public enum GridProperty
{
    Invalid = 0,
    LineStyle = 0x01,
    LineWeight = 0x02,
    Linetype = 0x04,
    Color = 0x08,
    Visibility = 0x10,
    DoubleLineSpacing = 0x20,
    All = 0x3F
}
