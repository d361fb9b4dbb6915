using Galmeria.CadInterop.Services;
using JetBrains.Annotations;
using Nanosoft.Scaffolding;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Временная база с сущностью.
/// </summary>
[PublicAPI]
public sealed class TemporaryDatabase : Disposable
{
    /// <summary>
    /// Cookie класса <see cref="ICadDatabase"/>.
    /// </summary>
    [NotNull] private readonly CadDatabaseCookie _databaseCookie;

    /// <summary>
    /// Менеджер для документов кад системы.
    /// </summary>
    [NotNull] private readonly IDocManager _docManager;

    internal TemporaryDatabase(
        [NotNull] CadDatabaseCookie databaseCookie,
        [NotNull] IDocManager docManager)
    {
        ThrowIf.Argument.IsNull(databaseCookie);
        ThrowIf.Argument.IsNull(docManager);
        _databaseCookie = databaseCookie;
        _docManager = docManager;
    }

    /// <summary>
    /// Получить cookie класса <see cref="CadDatabaseCookie"/>.
    /// </summary>
    [NotNull]
    public CadDatabaseCookie Get()
    {
        return _databaseCookie;
    }

    /// <inheritdoc />
    protected override void FreeManagedResources()
    {
        // Deletion happens in the managed-resource step, which runs on Dispose only: a finalizer
        // must not call the document manager.
        _docManager.DeleteDatabase(_databaseCookie.Database);
    }
}
