/*
 * Public registrar that attaches a database reactor to a given database and detaches it again.
 * Both calls take the same pair of read-only database cookie and reactor.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.DatabaseReactors;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Services
{
    [PublicAPI]
    public interface IDatabaseReactorRegister
    {
        void AddReactor(
            [NotNull]
            CadDatabaseReadonlyCookie database,
            [NotNull]
            IDatabaseReactor databaseReactor);

        void RemoveReactor(
            [NotNull]
            CadDatabaseReadonlyCookie database,
            [NotNull]
            IDatabaseReactor databaseReactor);
    }
}
