/*
 * Two-valued fill mode, with FillAlways as 0 and FillNever as 1.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

[PublicAPI]
public enum FillType
{
    FillAlways = 0,
    FillNever = 1
}
