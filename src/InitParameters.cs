/*
 * A short-lived ref struct that carries what an init method receives: a new CadEnvironment, the
 * two context executors, the command line manager, the CAD window handle and the locale code page.
 * As a ref struct it lives only on the stack and cannot be stored in a class field. Its internal
 * Dispose disposes that CadEnvironment, and the using statement in InitDelegate relies on the
 * pattern-based Dispose that ref structs allow.
 */
using System;
using JetBrains.Annotations;
using Guard;
using Galmeria.CadInterop.Context;
using Galmeria.CadInterop.Services;

namespace Galmeria.CadInterop
{
    [PublicAPI]
    public readonly ref struct InitParameters
    {
        internal InitParameters(
            [NotNull] CadEnvironmentProvider cadEnvironmentProvider,
            [NotNull] IDispatcherCadContextExecutor dispatcherCadContextExecutor,
            [NotNull] IOnIdleCadContextExecutor onIdleCadContextExecutor,
            [NotNull] ICadCommandLineManager cadCommandLineManager,
            nint cadWindowHandle,
            int localeCodePage)
        {
            Guard.ThrowIf.Argument.IsNull(dispatcherCadContextExecutor, nameof(dispatcherCadContextExecutor));
            Guard.ThrowIf.Argument.IsNull(onIdleCadContextExecutor, nameof(onIdleCadContextExecutor));
            Guard.ThrowIf.Argument.IsNull(cadCommandLineManager, nameof(cadCommandLineManager));
            Guard.ThrowIf.Argument.IsIntPtrZero(cadWindowHandle, nameof(cadWindowHandle));

            // Provide runs only after all the guards pass, so a rejected argument never creates a
            // CadEnvironment that would be left undisposed.
            CadEnvironment = cadEnvironmentProvider.Provide();
            DispatcherCadContextExecutor = dispatcherCadContextExecutor;
            OnIdleCadContextExecutor = onIdleCadContextExecutor;
            CadCommandLineManager = cadCommandLineManager;
            CadWindowHandle = cadWindowHandle;
            LocaleCodePage = localeCodePage;
        }

        public CadEnvironment CadEnvironment { get; }

        [NotNull]
        public IDispatcherCadContextExecutor DispatcherCadContextExecutor { get; }

        [NotNull]
        public IOnIdleCadContextExecutor OnIdleCadContextExecutor { get; }

        [NotNull]
        public ICadCommandLineManager CadCommandLineManager { get; }

        public nint CadWindowHandle { get; }

        /// <summary>
        /// Passed through unchanged, with no range check.
        /// </summary>
        public int LocaleCodePage { get; }

        internal void Dispose()
        {
            CadEnvironment.Dispose();
        }
    }
}
