/*
 * Opens CAD database objects through IOpenCadObjectService, logs each attempt, and records every
 * object it opened so that Dispose can check they were closed again. The record map is rented from
 * CadInteropDictionaryPool in the constructor and handed back in Dispose. Each entry stores the
 * object's OpenCount as read right after its first successful open through this struct.
 */
using System;
using System.Collections.Generic;

using JetBrains.Annotations;

using Guard;
using Nanosoft.Common.Logging;

using Galmeria.CadInterop.CadInteropPools;
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;

namespace Galmeria.CadInterop.Services;

[PublicAPI]
public readonly ref struct OpenCadObjectService
{
	internal OpenCadObjectService([NotNull] IOpenCadObjectService openCadObjectService, [NotNull] ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(openCadObjectService);
		Guard.ThrowIf.Argument.IsNull(logger);

		_openCadObjectService = openCadObjectService;
		_logger = logger;
		_openObjects = CadInteropDictionaryPool<ICadDbObjectInternal, int>.Instance.Get();
	}

	private void AddToCache([NotNull] ICadDbObject cadDbObject)
	{
		ICadDbObjectInternal cadDbObjectInternal = (ICadDbObjectInternal)cadDbObject;
		// TryAdd keeps the first count: opening the same object again adds nothing, so Dispose
		// compares against the state after the first open.
		_openObjects.TryAdd(cadDbObjectInternal, cadDbObjectInternal.OpenCount);
	}

	[ContractAnnotation("=> false; => true, openedObject:notnull")]
	[MustUseReturnValue]
	public bool TryOpen<T>(ObjectId id, OpenMode mode, bool openErasedOne, [CanBeNull] out T openedObject)
		where T : ICadDbObject
	{
		_logger.Verbose("Try open object by {Id}, {Mode}, {OpenErasedOne}", id, mode, openErasedOne);
		// openedObject is cached only when the call succeeds, since it may be null otherwise.
		bool result = _openCadObjectService.TryOpen(id, mode, openErasedOne, out openedObject);
		if (result)
		{
			AddToCache(openedObject);
			_logger.Verbose("Successfully open object by {Id}, {Mode}, {OpenErasedOne}", id, mode, openErasedOne);
			return result;
		}

		_logger.Verbose("Failed to open object by {Id}, {Mode}, {OpenErasedOne}", id, mode, openErasedOne);
		return result;
	}

	[ContractAnnotation("=> false; => true, openedObject:notnull")]
	[MustUseReturnValue]
	public bool TryOpen<T>(ObjectId id, OpenMode mode, [CanBeNull] out T openedObject)
		where T : ICadDbObject
	{
		_logger.Verbose("Try open object by {Id}, {Mode}", id, mode);
		bool result = _openCadObjectService.TryOpen(id, mode, out openedObject);
		if (result)
		{
			AddToCache(openedObject);
			_logger.Verbose("Successfully open object by {Id}, {Mode}", id, mode);
			return result;
		}
		_logger.Verbose("Failed to open object by {Id}, {Mode}", id, mode);
		return result;
	}

	[NotNull]
	private readonly Dictionary<ICadDbObjectInternal, int> _openObjects;

	[NotNull]
	private readonly IOpenCadObjectService _openCadObjectService;

	[NotNull]
	private readonly ILogger _logger;

	internal void Dispose()
	{
		// Each object must be exactly one count below its recorded value. For example, an object
		// read at OpenCount 1 after opening must be at 0 here; any other value logs the object's
		// id and throws.
		foreach ((ICadDbObjectInternal cadDbObjectInternal, int initialOpenCount) in _openObjects)
		{
			if (cadDbObjectInternal.OpenCount != initialOpenCount - 1)
			{
				_logger.Error("Object with {Id} isn't close ", ((ICadDbObject)cadDbObjectInternal).ObjectId);
				throw new InvalidOperationException("Some object isn't close");
			}
		}
		
		CadInteropDictionaryPool<ICadDbObjectInternal, int>.Instance.Return(_openObjects);
	}
}
