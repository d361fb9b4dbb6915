/*
 * Wraps an ICadDatabase and forwards every call to it, adding null checks on arguments and a check
 * that the cookie is not disposed, which ThrowIfDisposed performs. Operations that yield another
 * database (the Wblock overloads) or an id mapping (AbortDeepClone) wrap the result in a child
 * cookie and record it in a lazily created list. FreeManagedResources disposes those recorded
 * children, so their lifetime is bounded by this cookie. Methods that take another
 * CadDatabaseCookie, such as Insert and the clone methods, unwrap its Database and pass it on
 * without taking ownership of it.
 */
using Galmeria.CadInterop.Objects.Primitives.Entries;

using JetBrains.Annotations;

using Guard;

namespace Galmeria.CadInterop.Objects.Primitives;

[PublicAPI]
public sealed class CadDatabaseCookie : CadDatabaseReadonlyCookie
{
    /// <summary>
    /// Holds the id-mapping cookies created by AbortDeepClone; it stays null until the first one is
    /// created, so disposal can skip it.
    /// </summary>
    [CanBeNull]
    [ItemNotNull]
    List<DbIdMappingCookie>? _idMappingCookies;

    /// <summary>
    /// Holds the database cookies created by the Wblock overloads, so they are disposed together
    /// with this cookie; it stays null until the first one is created.
    /// </summary>
    [CanBeNull]
    [ItemNotNull]
    List<CadDatabaseCookie>? _databaseCookies;

    /// <summary>
    /// Internal, so only code in this assembly, such as the Wblock overloads, can wrap a database;
    /// the same instance is also handed to the base constructor.
    /// </summary>
    internal CadDatabaseCookie([NotNull] ICadDatabase database) : base(database)
    {
        Guard.ThrowIf.Argument.IsNull(database);
        Database = database;
    }

    /// <summary>
    /// The ??= allocates the list on first access, so code using the property never sees null even
    /// while the backing field is still null.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    List<CadDatabaseCookie> DatabaseCookies => _databaseCookies ??= [];

    [NotNull]
    internal ICadDatabase Database { get; }

    /// <summary>
    /// Same lazy allocation as DatabaseCookies, used only by AbortDeepClone and disposal.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    List<DbIdMappingCookie> IdMappingCookies => _idMappingCookies ??= [];

    /// <summary>
    /// Members from here on follow one order: argument null checks, then ThrowIfDisposed, then the
    /// forwarded call; a null argument therefore throws before the disposal check.
    /// </summary>
    [NotNull]
    public CadDbEntryBase<T> NewEntry<T>() where T : class, ICadDbObject
    {
        ThrowIfDisposed();
        return Database.NewEntry<T>();
    }

    public double GetLtScale()
    {
        ThrowIfDisposed();
        return Database.GetLtScale();
    }

    public void SetLtScale(double value)
    {
        ThrowIfDisposed();
        Database.SetLtScale(value);
    }

    [NotNull]
    public ObjectId[] Purge()
    {
        ThrowIfDisposed();
        return Database.Purge();
    }

    public void SaveAs([NotNull] string fileName)
    {
        Guard.ThrowIf.Argument.IsNull(fileName);
        ThrowIfDisposed();
        Database.SaveAs(fileName);
    }

    public int CountHardReferences([NotNull] ObjectId[] ids)
    {
        Guard.ThrowIf.Argument.IsNull(ids);
        ThrowIfDisposed();
        return Database.CountHardReferences(ids);
    }

    [NotNull]
    public string ClassDxfName([NotNull] CadObjectDescriptor @class)
    {
        Guard.ThrowIf.Argument.IsNull(@class);
        ThrowIfDisposed();
        return Database.ClassDxfName(@class);
    }

    public void CloseInput(bool bCloseFile = false)
    {
        ThrowIfDisposed();
        Database.CloseInput(bCloseFile);
    }

    /// <summary>
    /// The new database is wrapped and tracked, so disposing this cookie also disposes the returned
    /// cookie; a caller must not use the result after the parent is disposed.
    /// </summary>
    [NotNull]
    public CadDatabaseCookie Wblock([NotNull] ObjectId[] outObjIds, CadPoint3D basePoint)
    {
        Guard.ThrowIf.Argument.IsNull(outObjIds);
        ThrowIfDisposed();
        var cookie = new CadDatabaseCookie(Database.Wblock(outObjIds, basePoint));
        DatabaseCookies.Add(cookie);
        return cookie;
    }

    [NotNull]
    public CadDatabaseCookie Wblock(ObjectId blockId)
    {
        ThrowIfDisposed();
        var cookie = new CadDatabaseCookie(Database.Wblock(blockId));
        DatabaseCookies.Add(cookie);
        return cookie;
    }

    [NotNull]
    public CadDatabaseCookie Wblock()
    {
        ThrowIfDisposed();
        var cookie = new CadDatabaseCookie(Database.Wblock());
        DatabaseCookies.Add(cookie);
        return cookie;
    }

    /// <summary>
    /// The source cookie is unwrapped to its inner database and is not added to DatabaseCookies, so
    /// the caller keeps ownership of it.
    /// </summary>
    public ObjectId Insert([NotNull] string blockName, [NotNull] CadDatabaseCookie database, bool preserveSourceDatabase = true)
    {
        Guard.ThrowIf.Argument.IsNull(blockName);
        Guard.ThrowIf.Argument.IsNull(database);
        ThrowIfDisposed();
        return Database.Insert(blockName, database.Database, preserveSourceDatabase);
    }

    public void Insert(CadMatrix3D xform, [NotNull] CadDatabaseCookie database, bool preserveSourceDatabase = true)
    {
        Guard.ThrowIf.Argument.IsNull(database);
        ThrowIfDisposed();
        Database.Insert(xform, database.Database, preserveSourceDatabase);
    }

    public ObjectId Insert(
        [NotNull] string sourceBlockName,
        [NotNull] string destinationBlockName,
        [NotNull] CadDatabaseCookie database,
        bool preserveSourceDatabase = true)
    {
        Guard.ThrowIf.Argument.IsNull(sourceBlockName);
        Guard.ThrowIf.Argument.IsNull(destinationBlockName);
        Guard.ThrowIf.Argument.IsNull(database);
        ThrowIfDisposed();
        return Database.Insert(sourceBlockName, destinationBlockName, database.Database, preserveSourceDatabase);
    }

    /// <summary>
    /// The destination cookie is unwrapped to its inner database; it is not tracked here, so
    /// disposing this cookie leaves it alone.
    /// </summary>
    public void DeepCloneObjects(
        [NotNull] IReadOnlyList<ObjectId> objectIds,
        ObjectId owner,
        CadDatabaseCookie destinationDatabase,
        bool sortByDrawOrder,
        bool deferXlation = false)
    {
        Guard.ThrowIf.Argument.IsNull(objectIds);
        Guard.ThrowIf.Argument.IsNull(destinationDatabase);
        ThrowIfDisposed();
        Database.DeepCloneObjects(objectIds, owner, destinationDatabase.Database, sortByDrawOrder, deferXlation);
    }

    /// <summary>
    /// As in DeepCloneObjects, but duplicateRecordCloning is also passed on, and the target owner
    /// is given as newOwner.
    /// </summary>
    public void WblockCloneObjects(
        [NotNull] IReadOnlyList<ObjectId> objectIds,
        ObjectId newOwner,
        CadDatabaseCookie destinationDatabase,
        DuplicateRecordCloning duplicateRecordCloning,
        bool sortByDrawOrder,
        bool deferXlation = false)
    {
        Guard.ThrowIf.Argument.IsNull(objectIds);
        Guard.ThrowIf.Argument.IsNull(destinationDatabase);
        ThrowIfDisposed();
        Database.WblockCloneObjects(
            objectIds,
            newOwner,
            destinationDatabase.Database,
            duplicateRecordCloning,
            sortByDrawOrder,
            deferXlation);
    }

    /// <summary>
    /// The mapping returned by the underlying database is wrapped and recorded in IdMappingCookies,
    /// so it is disposed along with this cookie.
    /// </summary>
    [NotNull]
    public DbIdMappingCookie AbortDeepClone()
    {
        ThrowIfDisposed();
        var cookie = new DbIdMappingCookie(Database.AbortDeepClone());
        IdMappingCookies.Add(cookie);
        return cookie;
    }

    public void Audit([NotNull] IDbAuditInfo pInfo)
    {
        Guard.ThrowIf.Argument.IsNull(pInfo);
        ThrowIfDisposed();
        Database.Audit(pInfo);
    }

    public void RestoreOriginalXrefSymbols()
    {
        ThrowIfDisposed();
        Database.RestoreOriginalXrefSymbols();
    }

    public void RestoreForwardingXrefSymbols()
    {
        ThrowIfDisposed();
        Database.RestoreForwardingXrefSymbols();
    }

    public void SetThumbnailBitmap(nint pBmp)
    {
        ThrowIfDisposed();
        Database.SetThumbnailBitmap(pBmp);
    }

    public void SetRetainOriginalThumbnailBitmap(bool retain)
    {
        ThrowIfDisposed();
        Database.SetRetainOriginalThumbnailBitmap(retain);
    }

    public bool SetSecurityParams(SecurityParams secParams, bool bSetDbMod = true)
    {
        ThrowIfDisposed();
        return Database.SetSecurityParams(secParams, bSetDbMod);
    }

    public void ResetTimes()
    {
        ThrowIfDisposed();
        Database.ResetTimes();
    }

    public void SetDimstyleData([NotNull] IDbDimStyleTableRecord pRec)
    {
        Guard.ThrowIf.Argument.IsNull(pRec);
        ThrowIfDisposed();
        Database.SetDimstyleData(pRec);
    }

    public void SetDimstyleData(ObjectId id)
    {
        ThrowIfDisposed();
        Database.SetDimstyleData(id);
    }

    public void UpdateExt(bool doBestFit = false)
    {
        ThrowIfDisposed();
        Database.UpdateExt(doBestFit);
    }

    [MustUseReturnValue]
    public bool TryLoadLineTypeFile([NotNull] string lineTypeName, [NotNull] string filename)
    {
        Guard.ThrowIf.Argument.IsNull(lineTypeName);
        Guard.ThrowIf.Argument.IsNull(filename);
        ThrowIfDisposed();
        return Database.TryLoadLineTypeFile(lineTypeName, filename);
    }

    public void SetTablestyle(ObjectId objId)
    {
        ThrowIfDisposed();
        Database.SetTablestyle(objId);
    }

    public void SetMLeaderstyle(ObjectId objId)
    {
        ThrowIfDisposed();
        Database.SetMLeaderstyle(objId);
    }

    public void SetDetailViewStyle(ObjectId objectId)
    {
        ThrowIfDisposed();
        Database.SetDetailViewStyle(objectId);
    }

    public void SetSectionViewStyle(ObjectId objectId)
    {
        ThrowIfDisposed();
        Database.SetSectionViewStyle(objectId);
    }

    public void SetVisualStyle(DatabaseVisualStyle style)
    {
        ThrowIfDisposed();
        Database.SetVisualStyle(style);
    }

    /// <summary>
    /// The returned cookie is built over the same database but recorded in neither list, so
    /// disposing this cookie does not dispose it; the caller owns it.
    /// </summary>
    public UndoRecordingCookie DisableUndoRecording()
    {
        ThrowIfDisposed();
        return new UndoRecordingCookie(Database);
    }

    public void SortByDrawOrder([NotNull] ObjectId[] ids) => Database.SortByDrawOrder(ids);

    /// <summary>
    /// Disposes the Wblock database cookies first, then the id-mapping cookies, each in the order
    /// they were created; a null field means no child of that kind was created.
    /// </summary>
    protected override void FreeManagedResources()
    {
        if (_databaseCookies != null)
        {
            foreach (var databaseCookie in _databaseCookies)
            {
                databaseCookie.Dispose();
            }
        }

        if (_idMappingCookies != null)
        {
            foreach (var idMappingCookie in _idMappingCookies)
            {
                idMappingCookie.Dispose();
            }
        }
    }
}
