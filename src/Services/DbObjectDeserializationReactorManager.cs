/*
 * Passes deserialization reactor registration straight through to an
 * IDbObjectDeserializationReactorManager without checking arguments.
 * DbObjectDeserializationReactorManagerInternal, which implements that interface, rejects null
 * reactors and throws when asked to remove one it does not hold. Dispose is empty because the
 * struct owns nothing.
 */
namespace Galmeria.CadInterop.Services
{
    using Galmeria.CadInterop.Reactors.ObjectReactors;
    using JetBrains.Annotations;

    [PublicAPI]
    public readonly ref struct DbObjectDeserializationReactorManager
    {
        [NotNull]
        private readonly IDbObjectDeserializationReactorManager _dbObjectDeserializationReactorManager;

        internal DbObjectDeserializationReactorManager([NotNull] IDbObjectDeserializationReactorManager dbObjectDeserializationReactorManager)
        {
            Guard.ThrowIf.Argument.IsNull(dbObjectDeserializationReactorManager, nameof(dbObjectDeserializationReactorManager));
            _dbObjectDeserializationReactorManager = dbObjectDeserializationReactorManager;
        }

        public void AddDeserializationReactor([NotNull] IDbObjectDeserializationReactor deserializationReactor)
        {
            // A reactor added here stays registered after this struct is disposed, so it has to be
            // removed explicitly.
            _dbObjectDeserializationReactorManager.AddDeserializationReactor(deserializationReactor);
        }

        public void RemoveDeserializationReactor([NotNull] IDbObjectDeserializationReactor deserializationReactor)
        {
            _dbObjectDeserializationReactorManager.RemoveDeserializationReactor(deserializationReactor);
        }

        internal void Dispose()
        {
        }
    }
}
