/*
 * Registers and unregisters database reactors by casting the given read-only database to the
 * internal database contract and handing the reactor to it. Both methods run the same steps in the
 * same order: argument checks, then the disposal check, then the forward.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.DatabaseReactors;
using Nanosoft.Scaffolding;

namespace Galmeria.CadInterop.Services
{
    internal sealed class DatabaseReactorRegisterInternal : Disposable, IDatabaseReactorRegister
    {
        public void AddReactor(
            ICadDatabaseReadOnly database,
            IDatabaseReactor databaseReactor)
        {
            // The null checks come before ThrowIfDisposed, so a null argument is reported even
            // after disposal.
            Guard.ThrowIf.Argument.IsNull(database, nameof(database));
            Guard.ThrowIf.Argument.IsNull(databaseReactor, nameof(databaseReactor));
            // Past this check, a database that does not implement ICadDatabaseInternal makes the
            // cast below throw InvalidCastException.
            ThrowIfDisposed();

            ((ICadDatabaseInternal)database).AddDatabaseReactor(databaseReactor);
        }

        public void RemoveReactor(
            ICadDatabaseReadOnly database,
            IDatabaseReactor databaseReactor)
        {
            Guard.ThrowIf.Argument.IsNull(database, nameof(database));
            Guard.ThrowIf.Argument.IsNull(databaseReactor, nameof(databaseReactor));
            ThrowIfDisposed();

            ((ICadDatabaseInternal)database).RemoveDatabaseReactor(databaseReactor);
        }
    }
}
