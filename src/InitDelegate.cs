/*
 * Invokes an init method found by reflection on a given instance and passes it an InitParameters
 * built from the values captured here. InvokeInit binds methodInfo to instance as a delegate
 * taking InitParameters, calls it, and then disposes the parameters, which disposes the
 * CadEnvironment made for that call. Each call gets a new CadEnvironment from the provider.
 */
using System;
using System.Reflection;
using JetBrains.Annotations;
using Guard;
using Galmeria.CadInterop.Context;
using Galmeria.CadInterop.Services;

namespace Galmeria.CadInterop
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal sealed class InitDelegate
    {
        [NotNull]
        private readonly CadEnvironmentProvider _provider;

        [NotNull]
        private readonly IDispatcherCadContextExecutor _dispatcherCadContextExecutor;

        [NotNull]
        private readonly IOnIdleCadContextExecutor _onIdleCadContextExecutor;

        [NotNull]
        private readonly ICadCommandLineManager _cadCommandLineManager;
        private readonly nint _cadWindowHandle;

        private readonly int _localeCodePage;

        public InitDelegate(
            [NotNull] CadEnvironmentProvider cadEnvironmentProvider,
            [NotNull] IDispatcherCadContextExecutor dispatcherCadContextExecutor,
            [NotNull] IOnIdleCadContextExecutor onIdleCadContextExecutor,
            [NotNull] ICadCommandLineManager cadCommandLineManager,
            nint cadWindowHandle,
            int localeCodePage)
        {
            // Only the provider is null-checked here. The other three references and a zero window
            // handle are checked in the InitParameters constructor, so a bad value surfaces on
            // each InvokeInit call rather than at construction.
            Guard.ThrowIf.Argument.IsNull(cadEnvironmentProvider, nameof(cadEnvironmentProvider));
            _provider = cadEnvironmentProvider;
            _dispatcherCadContextExecutor = dispatcherCadContextExecutor;
            _onIdleCadContextExecutor = onIdleCadContextExecutor;
            _cadCommandLineManager = cadCommandLineManager;
            _cadWindowHandle = cadWindowHandle;
            _localeCodePage = localeCodePage;
        }

        public void InvokeInit([NotNull] MethodInfo methodInfo, [NotNull] object instance)
        {
            Guard.ThrowIf.Argument.IsNull(instance, nameof(instance));
            Guard.ThrowIf.Argument.IsNull(methodInfo, nameof(methodInfo));

            using InitParameters parameters = new(_provider, _dispatcherCadContextExecutor, _onIdleCadContextExecutor, _cadCommandLineManager, _cadWindowHandle, _localeCodePage);
            ((InitInternalDelegate)Delegate.CreateDelegate(typeof(InitInternalDelegate), instance, methodInfo))(parameters);
        }

        /// <summary>
        /// Delegate.CreateDelegate throws unless methodInfo takes exactly one InitParameters and
        /// returns void. A ref struct cannot be boxed into the object array that MethodInfo.Invoke
        /// needs, so a typed delegate is used to pass it.
        /// </summary>
        private delegate void InitInternalDelegate(InitParameters parameters);
    }
}
