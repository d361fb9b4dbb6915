/*
 * Holds a read-only database and lets library code add or remove database reactors on it; add-ins
 * hold the handle but cannot reach the database. Both calls throw once the cookie is disposed.
 */
using Galmeria.CadInterop.Reactors.DatabaseReactors;
using JetBrains.Annotations;
using Nanosoft.Scaffolding;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// An add-in's read-only handle to a drawing database.
/// </summary>
[PublicAPI]
public class CadDatabaseReadonlyCookie : Disposable
{
    [NotNull]
    private readonly ICadDatabaseReadOnly _database;

    internal CadDatabaseReadonlyCookie([NotNull] ICadDatabaseReadOnly database)
    {
        // A cookie always wraps a database.
        Guard.ThrowIf.Argument.IsNull(database);

        _database = database;
    }

    internal void AddDatabaseReactor([NotNull] IDatabaseReactor databaseReactor)
    {
        ThrowIfDisposed();
        _database.AddDatabaseReactor(databaseReactor);
    }

    internal void RemoveDatabaseReactor([NotNull] IDatabaseReactor databaseReactor)
    {
        ThrowIfDisposed();
        _database.RemoveDatabaseReactor(databaseReactor);
    }
}
