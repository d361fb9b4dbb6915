/*
 * Wraps a native pointer and rejects zero at construction, so every descriptor carries a non-zero
 * handle.
 */
using JetBrains.Annotations;
using Guard;

namespace Galmeria.CadInterop
{
    [PublicAPI]
    public sealed class CadObjectDescriptor
    {
        internal CadObjectDescriptor(nint ptr)
        {
            Guard.ThrowIf.Argument.IsIntPtrZero(ptr, nameof(ptr));
            Ptr = ptr;
        }

        internal nint Ptr { get; }
    }
}
