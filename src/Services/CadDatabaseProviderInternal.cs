/*
 * Tracks known databases keyed by CadDatabaseId, plus an ObjectIdCache mapping object ids to the
 * id of the database they belong to. An object id resolves in two steps: object id to database id,
 * then database id to database. This only succeeds once the object was registered through
 * AddObjectId or AddObjectIdsFromDatabase and its database through AddDatabase.
 */
namespace Galmeria.CadInterop.Services
{
    using Galmeria.CadInterop.Objects.Primitives;
    using JetBrains.Annotations;
    using Nanosoft.Scaffolding;
    using System;
    using System.Collections.Generic;

    [UsedImplicitly]
    internal sealed class CadDatabaseProviderInternal : Disposable, ICadDatabaseProviderInternal
    {
        [NotNull]
        private readonly IOpenCadObjectService _openService;


        [NotNull]
        private readonly Dictionary<CadDatabaseId, ICadDatabase> _databaseCache = new Dictionary<CadDatabaseId, ICadDatabase>();


        [NotNull]
        private readonly ObjectIdCache _objectIdCache = new ObjectIdCache();

        internal CadDatabaseProviderInternal([NotNull] IOpenCadObjectService openService)
        {
            Guard.ThrowIf.Argument.IsNull(openService, nameof(openService));
            _openService = openService;
        }

        public Boolean TryProvide(CadDatabaseId id, out ICadDatabase database)
        {
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));
            ThrowIfDisposed();
            // Only a cache lookup: a database never passed to AddDatabase, or already removed,
            // gives false.
            return _databaseCache.TryGetValue(id, out database);
        }

        public Boolean TryProvide(ObjectId id, out ICadDatabase database)
        {
            ThrowIfDisposed();
            if (!_objectIdCache.TryGetValue(id, out var databaseId))
            {
                database = null;
                return false;
            }
            return _databaseCache.TryGetValue(databaseId, out database);
        }

        public void AddDatabase(ICadDatabase database)
        {
            Guard.ThrowIf.Argument.IsNull(database, nameof(database));
            ThrowIfDisposed();
            // Dictionary.Add throws when a database with the same id is already registered.
            _databaseCache.Add(database.Id, database);
        }

        public void RemoveDatabase(CadDatabaseId id)
        {
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));
            ThrowIfDisposed();
            // Both maps are cleared for the id. Object ids left behind would map to a database id
            // that no longer resolves, and the ObjectId overload of TryProvide would return false
            // for them.
            _databaseCache.Remove(id);
            _objectIdCache.Remove(id);
        }

        public void AddObjectIdsFromDatabase(ICadDatabase database)
        {
            Guard.ThrowIf.Argument.IsNull(database, nameof(database));
            ThrowIfDisposed();
            // Opens the block table for read, then the record given by SpaceRecordId, and
            // registers every object id that record's iterator yields. Each Guard throws when an
            // open fails. The finally blocks close what was opened, the record before the table.
            var blockTableId = database.GetDbBlockTableId();
            Guard.ThrowIf.Postcondition.Failed(_openService.TryOpen<IDbBlockTable>(blockTableId, OpenMode.ForRead, out var cadBlockTable),
                $"Existing database (id: {blockTableId}) expected to be opened");
            try
            {
                var blockTableRecordId = cadBlockTable.SpaceRecordId();
                Guard.ThrowIf.Postcondition.Failed(_openService.TryOpen<IDbBlockTableRecord>(blockTableRecordId, OpenMode.ForRead, out var cadBlockTableRecord),
                    $"Existing blockTableRecord (id: {blockTableRecordId}) expected to be opened");
                try
                {
                    foreach (var objectId in cadBlockTableRecord.NewIterator())
                    {
                        AddObjectId(database.Id, objectId);
                    }
                }
                finally
                {
                    cadBlockTableRecord.Close();
                }
            }
            finally
            {
                cadBlockTable.Close();
            }
        }

        public void AddObjectId(CadDatabaseId databaseId, ObjectId objectId)
        {
            Guard.ThrowIf.Argument.IsNull(databaseId, nameof(databaseId));
            ThrowIfDisposed();
            _objectIdCache.Add(databaseId, objectId);
        }
    }
}
