/*
 * Maps object ids to the database that owns them. It also keeps a reverse index from each database
 * to its ids, so Remove can drop every id of one database in a single call. Add and Remove update
 * both dictionaries together, so they stay in step.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Guard;
using Galmeria.CadInterop.Objects.Primitives;

namespace Galmeria.CadInterop.Services;

internal sealed class ObjectIdCache
{
	[MustUseReturnValue]
	[ContractAnnotation("=> false; => true, databaseId:notnull")]
	internal bool TryGetValue(ObjectId objectId, [NotNull] out CadDatabaseId databaseId) =>
		_objectIds.TryGetValue(objectId, out databaseId);

	internal void Add([NotNull] CadDatabaseId databaseId, ObjectId objectId)
	{
		Guard.ThrowIf.Argument.IsNull(databaseId);

		// The first database recorded for an id wins: Add(db1, A) followed by Add(db2, A) leaves A
		// mapped to db1, and A is not added to db2's list.
		if (_objectIds.ContainsKey(objectId))
		{
			return;
		}
		
		if (!_objectIdCache.TryGetValue(databaseId, out List<ObjectId> objectIds))
		{
			objectIds = new List<ObjectId>();
			_objectIdCache.Add(databaseId, objectIds);
		}

		objectIds.Add(objectId);
		_objectIds.Add(objectId, databaseId);
	}

	internal void Remove([NotNull] CadDatabaseId databaseId)
	{
		Guard.ThrowIf.Argument.IsNull(databaseId);

		// An unknown database is ignored rather than treated as an error.
		if (!_objectIdCache.TryGetValue(databaseId, out List<ObjectId> objectIds))
		{
			return;
		}

		foreach (ObjectId objectId in objectIds)
		{
			_objectIds.Remove(objectId);
		}

		_objectIdCache.Remove(databaseId);
	}

	[NotNull]
	private readonly Dictionary<CadDatabaseId, List<ObjectId>> _objectIdCache = new();

	[NotNull]
	private readonly Dictionary<ObjectId, CadDatabaseId> _objectIds = new();
}
