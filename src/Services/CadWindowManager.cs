using System;
using JetBrains.Annotations;
using Nanosoft.Scaffolding;

namespace Galmeria.CadInterop.Services
{
    /// <summary>
    /// Wraps another ICadWindowManager and forwards handle requests to it, adding a disposal check
    /// before each call.
    /// </summary>
    internal sealed class CadWindowManager : Disposable, ICadWindowManager
    {
        [NotNull]
        private readonly ICadWindowManager _cadWindowManager;

        internal CadWindowManager([NotNull] ICadWindowManager cadWindowManager)
        {
            Guard.ThrowIf.Argument.IsNull(cadWindowManager, nameof(cadWindowManager));

            _cadWindowManager = cadWindowManager;
        }

        public IntPtr GetCadWindowHandler()
        {
            // Runs before delegating, so the disposal check precedes any call into the wrapped
            // manager.
            ThrowIfDisposed();

            return _cadWindowManager.GetCadWindowHandler();
        }
    }
}
