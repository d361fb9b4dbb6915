/*
 * Does for shutdown what InitDelegate does for init. InvokeUninit binds methodInfo to instance as
 * a delegate taking UninitParameters, calls it, and then disposes the parameters and, with them,
 * the CadEnvironment created for that call.
 */
using System;
using System.Reflection;
using JetBrains.Annotations;
using Guard;

namespace Galmeria.CadInterop
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal sealed class UninitDelegate
    {
        [NotNull]
        private readonly CadEnvironmentProvider _provider;

        public UninitDelegate([NotNull] CadEnvironmentProvider provider)
        {
            Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
            _provider = provider;
        }

        public void InvokeUninit([NotNull] MethodInfo methodInfo, [NotNull] object instance)
        {
            Guard.ThrowIf.Argument.IsNull(instance, nameof(instance));
            Guard.ThrowIf.Argument.IsNull(methodInfo, nameof(methodInfo));

            using UninitParameters parameters = new(_provider);
            ((UninitInternalDelegate)Delegate.CreateDelegate(typeof(UninitInternalDelegate), instance, methodInfo))(parameters);
        }

        /// <summary>
        /// The target method must take exactly one UninitParameters and return void, or
        /// CreateDelegate throws.
        /// </summary>
        private delegate void UninitInternalDelegate(UninitParameters parameters);
    }
}
