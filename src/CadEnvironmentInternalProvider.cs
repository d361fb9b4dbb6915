/*
 * Holds a settable reference to the CadEnvironmentInternal in use and refuses both reads and
 * writes once it is disposed.
 */
using System;
using JetBrains.Annotations;
using Nanosoft.Scaffolding;

namespace Galmeria.CadInterop
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal sealed class CadEnvironmentInternalProvider : Disposable
    {
        [CanBeNull]
        private CadEnvironmentInternal _cadEnvironment;

        [NotNull]
        internal CadEnvironmentInternal CadEnvironment
        {
            get
            {
                ThrowIfDisposed();
                // Reading before any set, or after null was set, throws NullReferenceException
                // naming the field instead of returning null.
                return _cadEnvironment ?? throw new NullReferenceException(nameof(_cadEnvironment));
            }
            set
            {
                ThrowIfDisposed();
                _cadEnvironment = value;
            }
        }
    }
}
