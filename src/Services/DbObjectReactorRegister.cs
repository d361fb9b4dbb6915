/*
 * Forwards per-object reactor registration to IDbObjectReactorRegister after checking that both
 * the object and the reactor are non-null. It holds only that reference and owns nothing, so its
 * Dispose is empty and disposing it leaves every registration in place.
 */
namespace Galmeria.CadInterop.Services
{
    using Galmeria.CadInterop.Objects;
    using Galmeria.CadInterop.Reactors.ObjectReactors;
    using JetBrains.Annotations;

    [PublicAPI]
    public readonly ref struct DbObjectReactorRegister
    {
        [NotNull]
        private readonly IDbObjectReactorRegister _dbObjectReactorRegister;

        internal DbObjectReactorRegister([NotNull] IDbObjectReactorRegister dbObjectReactorRegister)
        {
            Guard.ThrowIf.Argument.IsNull(dbObjectReactorRegister, nameof(dbObjectReactorRegister));
            _dbObjectReactorRegister = dbObjectReactorRegister;
        }

        public void AddReactor([NotNull] ICadDbObjectReadOnly dbObject, [NotNull] IDbObjectReactor reactor)
        {
            Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            Guard.ThrowIf.Argument.IsNull(reactor, nameof(reactor));
            _dbObjectReactorRegister.AddReactor(dbObject, reactor);
        }

        /// <summary>
        /// Uses the same null checks as AddReactor, so a null argument throws before the register
        /// is reached.
        /// </summary>
        public void RemoveReactor([NotNull] ICadDbObjectReadOnly dbObject, [NotNull] IDbObjectReactor reactor)
        {
            Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            Guard.ThrowIf.Argument.IsNull(reactor, nameof(reactor));
            _dbObjectReactorRegister.RemoveReactor(dbObject, reactor);
        }

        internal void Dispose()
        {
        }
    }
}
