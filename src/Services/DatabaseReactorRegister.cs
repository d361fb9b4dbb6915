/*
 * Forwards reactor registration to the database cookie itself after null checks. It holds no
 * state, so Dispose has nothing to do.
 */
namespace Galmeria.CadInterop.Services
{
    using Galmeria.CadInterop.Objects.Primitives;
    using Galmeria.CadInterop.Reactors.DatabaseReactors;
    using JetBrains.Annotations;

    [PublicAPI]
    public readonly ref struct DatabaseReactorRegister
    {
        /// <summary>
        /// Both arguments are checked before anything is forwarded, so a null never reaches the
        /// cookie.
        /// </summary>
        public void AddReactor([NotNull] CadDatabaseReadonlyCookie database, [NotNull] IDatabaseReactor databaseReactor)
        {
            Guard.ThrowIf.Argument.IsNull(database, nameof(database));
            Guard.ThrowIf.Argument.IsNull(databaseReactor, nameof(databaseReactor));
            database.AddDatabaseReactor(databaseReactor);
        }

        public void RemoveReactor([NotNull] CadDatabaseReadonlyCookie database, [NotNull] IDatabaseReactor databaseReactor)
        {
            Guard.ThrowIf.Argument.IsNull(database, nameof(database));
            Guard.ThrowIf.Argument.IsNull(databaseReactor, nameof(databaseReactor));
            database.RemoveDatabaseReactor(databaseReactor);
        }

        internal void Dispose()
        {
        }
    }
}
