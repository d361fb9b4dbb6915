// Stand-in CAD host: the reactors of the host's objects and databases, and the moments that raise
// them. Not a CAD system.
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.DatabaseReactors;
using Galmeria.CadInterop.Reactors.ObjectReactors;

namespace Galmeria.Cad.Stub;

/// <summary>
/// The dispatchers that a host makes for each object and each database that has reactors. The
/// object model calls the moments (appended, opened for write, modified, erased, closed, copied, a
/// header variable changed, the database going away); each reaches the object's reactors, then its database's.
/// </summary>
internal sealed class StubObjectReactors(StubCadHost host)
{
	private readonly Dictionary<ObjectId, DbObjectReactorInternal> _objects = [];
	private readonly Dictionary<CadDatabaseId, DatabaseReactorInternal> _databases = [];

	internal void Add(ICadDbObjectReadOnly dbObject, IDbObjectReactor reactor)
	{
		if (dbObject.ObjectId.IsNull)
			throw new InvalidOperationException("Only an object of a database can have reactors.");
		if (!_objects.TryGetValue(dbObject.ObjectId, out var reactors))
			_objects.Add(dbObject.ObjectId, reactors = new DbObjectReactorInternal(host.Gate.EnvironmentInternalProvider, host.Logger));
		reactors.AddReactor(reactor);
	}

	internal void Remove(ICadDbObjectReadOnly dbObject, IDbObjectReactor reactor)
	{
		if (!_objects.TryGetValue(dbObject.ObjectId, out var reactors))
			throw new ArgumentException("The object has no reactors.");
		reactors.RemoveReactor(reactor);
		if (reactors.IsEmpty())
			_objects.Remove(dbObject.ObjectId);
	}

	internal void Add(ICadDatabaseReadOnly database, IDatabaseReactor reactor)
	{
		if (!_databases.TryGetValue(database.Id, out var reactors))
			_databases.Add(database.Id, reactors = new DatabaseReactorInternal(host.Gate.EnvironmentInternalProvider, host.Logger));
		reactors.AddDatabaseReactor(reactor);
	}

	internal void Remove(ICadDatabaseReadOnly database, IDatabaseReactor reactor)
	{
		if (!_databases.TryGetValue(database.Id, out var reactors))
			throw new ArgumentException("The database has no reactors.");
		reactors.RemoveDatabaseReactor(reactor);
	}

	internal void Appended(ICadDatabase database, ICadDbObjectReadOnly dbObject)
		=> Database(database)?.ObjectAppended(database, Instance(dbObject));

	internal void OpenedForModify(ICadDatabase database, ICadDbObjectReadOnly dbObject)
	{
		Object(dbObject)?.OpenedForModify(Instance(dbObject));
		Database(database)?.ObjectOpenedForModify(database, Instance(dbObject));
	}

	internal void Modified(ICadDatabase database, ICadDbObjectReadOnly dbObject)
	{
		Object(dbObject)?.Modified(Instance(dbObject));
		Database(database)?.ObjectModified(database, Instance(dbObject));
	}

	internal void Erased(ICadDatabase database, ICadDbObjectReadOnly dbObject, bool erased)
	{
		Object(dbObject)?.Erased(Instance(dbObject), erased);
		Database(database)?.ObjectErased(database, Instance(dbObject), erased);
	}

	internal void Closed(ObjectId id)
	{
		if (_objects.TryGetValue(id, out var reactors))
			reactors.ObjectClosed(id);
	}

	internal void Copied(ICadDbObjectReadOnly dbObject, ICadDbObjectReadOnly copy) => Object(dbObject)?.Copied(Instance(dbObject), Instance(copy));

	internal void HeaderSysVarWillChange(ICadDatabase database, string name) => Database(database)?.HeaderSysVarWillChange(database, name);

	internal void HeaderSysVarChanged(ICadDatabase database, string name) => Database(database)?.HeaderSysVarChanged(database, name);

	/// <summary>
	/// The database goes away: the reactors of its objects say goodbye and are dropped, its custom
	/// entities are destroyed, then its own reactors say goodbye and are dropped.
	/// </summary>
	internal void DatabaseGoodbye(StubDatabase database)
	{
		foreach (var @object in database.Objects)
			if (_objects.Remove(@object.Id, out var objectReactors))
			{
				objectReactors.Goodbye(Instance(@object));
				objectReactors.Dispose();
			}
		foreach (var entity in database.CustomEntities(database.Objects.Select(o => o.Id)))
			host.CustomObjects.Destroy(entity);
		if (!_databases.Remove(database.Id, out var reactors))
			return;
		reactors.Goodbye(database);
		reactors.Dispose();
	}

	/// <summary>What the reactors are handed: a custom object's own instance, not the host's record of it.</summary>
	private static ICadDbObjectReadOnly Instance(ICadDbObjectReadOnly dbObject)
		=> dbObject is StubCustom { Instance: ICadDbObjectReadOnly instance } ? instance : dbObject;

	private DbObjectReactorInternal Object(ICadDbObjectReadOnly dbObject) => _objects.GetValueOrDefault(dbObject.ObjectId);
	private DatabaseReactorInternal Database(ICadDatabaseReadOnly database) => _databases.GetValueOrDefault(database.Id);
}
