/*
 * Abstract decorator over another application-reactor registrator of the same interface, fixed at
 * construction and never null. Both operations validate the reactor, refuse to run once this
 * wrapper is disposed, then forward the call unchanged to the wrapped instance.
 */
using System.Diagnostics.CodeAnalysis;
using Nanosoft.Scaffolding;
using Guard;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace Galmeria.CadInterop.Reactors.ApplicationReactors
{
    [SuppressMessage("ReSharper", "PublicConstructorInAbstractClass")]
    internal abstract class ApplicationReactorRegistrator<T> : Disposable, IApplicationReactorRegistrator<T>
        where T : class, IApplicationReactor
    {
        [NotNull]
        private readonly IApplicationReactorRegistrator<T> _applicationReactorRegistrator;

        protected ApplicationReactorRegistrator([NotNull] IApplicationReactorRegistrator<T> applicationReactorRegistrator)
        {
            Guard.ThrowIf.Argument.IsNull(applicationReactorRegistrator, nameof(applicationReactorRegistrator));
            _applicationReactorRegistrator = applicationReactorRegistrator;
        }

        public void Registrate(T reactor)
        {
            Guard.ThrowIf.Argument.IsNull(reactor, nameof(reactor));
            // The null check runs before the disposal check, so a null reactor is rejected as a
            // bad argument even on a disposed wrapper. In either failing case the inner
            // registrator is never reached.
            ThrowIfDisposed();
            _applicationReactorRegistrator.Registrate(reactor);
        }

        public void Unregistrate(T reactor)
        {
            Guard.ThrowIf.Argument.IsNull(reactor, nameof(reactor));
            ThrowIfDisposed();
            _applicationReactorRegistrator.Unregistrate(reactor);
        }
    }
}
