/*
 * Converts a native query pointer into internal regeneration data for GiDrawableRegenQuery.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives
{
    internal interface IGiDrawableRegenQueryFactory
    {
        [MustUseReturnValue]
        GiDrawableRegenQueryInternal Create(nint nativeQuery);
    }
}
