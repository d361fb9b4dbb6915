/*
 * Extends the public database contract with methods that add and remove database reactors, visible
 * only inside this assembly.
 */
using Galmeria.CadInterop.Reactors.DatabaseReactors;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives
{
    internal interface ICadDatabaseInternal : ICadDatabase
    {
        void AddDatabaseReactor([NotNull] IDatabaseReactor databaseReactor);

        void RemoveDatabaseReactor([NotNull] IDatabaseReactor databaseReactor);
    }
}
