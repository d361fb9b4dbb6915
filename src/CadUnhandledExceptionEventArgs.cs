/*
 * Extends UnhandledExceptionEventArgs with a settable IsHandled flag that starts false. The
 * exception object must be non-null; it is checked after the base constructor has stored it.
 */
using System;
using JetBrains.Annotations;
using Guard;

namespace Galmeria.CadInterop
{
    [PublicAPI]
    public sealed class CadUnhandledExceptionEventArgs : UnhandledExceptionEventArgs
    {
        internal CadUnhandledExceptionEventArgs([NotNull] object exception, bool isTerminating) : base(exception, isTerminating)
        {
            Guard.ThrowIf.Argument.IsNull(exception, nameof(exception));
        }

        public bool IsHandled { get; set; }
    }
}
