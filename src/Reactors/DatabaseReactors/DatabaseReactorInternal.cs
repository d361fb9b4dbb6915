/*
 * Relays events from a CAD database to every registered database reactor, in the order the
 * reactors were added. Each event method checks its arguments and disposal state, returns early
 * when no reactor is registered, and otherwise calls InvokeReactors with a lambda that calls the
 * matching reactor method. InvokeReactors creates one CadEnvironment and one CadDatabaseCookie for
 * the whole dispatch and shares them across all reactors. A reactor's exception goes to
 * CadApplication.OnUnhandledException; if that returns false, the exception is rethrown, which
 * ends the loop and reaches the event method's own catch, where it is offered to the handler a
 * second time.
 */
#region Using Directives

using System;
using System.Collections.Immutable;

using Galmeria.CadInterop.Objects.Primitives;

using Guard;

using JetBrains.Annotations;

using Nanosoft.Common.Logging;
using Nanosoft.Scaffolding;

#endregion

namespace Galmeria.CadInterop.Reactors.DatabaseReactors;

/// <summary>
/// Holds the reactor list for the database events and dispatches each event to it; the attribute
/// marks all members as used implicitly.
/// </summary>
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal sealed class DatabaseReactorInternal : Disposable
{
    #region Fields

    /// <summary>
    /// Supplies the underlying environment that InvokeReactors wraps in a fresh CadEnvironment for
    /// each dispatch.
    /// </summary>
    [NotNull]
    private readonly CadEnvironmentInternalProvider _environmentInternalProvider;

    /// <summary>
    /// Add and Remove replace this immutable array instead of changing it. A dispatch already
    /// running therefore keeps iterating the array it started with, even if a reactor adds or
    /// removes reactors during its callback.
    /// </summary>
    [ItemNotNull]
    private ImmutableArray<IDatabaseReactor> _databaseReactors = ImmutableArray<IDatabaseReactor>.Empty;

    /// <summary>
    /// Passed to every CadEnvironment that InvokeReactors creates.
    /// </summary>
    [NotNull]
    private readonly ILogger _logger;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// Both dependencies are required and are stored for the life of the instance.
    /// </summary>
    internal DatabaseReactorInternal([NotNull] CadEnvironmentInternalProvider environmentInternalProvider,
                                     [NotNull] ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(environmentInternalProvider);
        Guard.ThrowIf.Argument.IsNull(logger);

        _environmentInternalProvider = environmentInternalProvider;
        _logger = logger;
    }

    #endregion Constructors

    #region Methods

    /// <summary>
    /// Nothing checks for duplicates, so a reactor added twice is called twice per event and must
    /// be removed twice.
    /// </summary>
    internal void AddDatabaseReactor([NotNull] IDatabaseReactor databaseReactor)
    {
        Guard.ThrowIf.Argument.IsNull(databaseReactor);

        ThrowIfDisposed();

        _databaseReactors = _databaseReactors.Add(databaseReactor);
    }

    /// <summary>
    /// Throws ArgumentException when the reactor is not registered. Otherwise ImmutableArray.Remove
    /// drops only the first match found by default equality, so one registration of a duplicate
    /// stays.
    /// </summary>
    internal void RemoveDatabaseReactor([NotNull] IDatabaseReactor databaseReactor)
    {
        Guard.ThrowIf.Argument.IsNull(databaseReactor);

        ThrowIfDisposed();

        if (!_databaseReactors.Contains(databaseReactor))
            throw new ArgumentException("Inner collection has no current reactor");

        _databaseReactors = _databaseReactors.Remove(databaseReactor);
    }

    /// <summary>
    /// Empties the reactor list on disposal. Add, Remove and every event method call
    /// ThrowIfDisposed first.
    /// </summary>
    protected override void FreeManagedResources()
    {
        _databaseReactors = _databaseReactors.Clear();
    }

    /// <summary>
    /// Called when an object is appended to a database; the object reaches each reactor's
    /// ObjectAppended along with the shared environment and cookie.
    /// </summary>
    internal void ObjectAppended(
      [NotNull]
            ICadDatabase database,
      [NotNull]
            Objects.ICadDbObjectReadOnly dbObject)
    {
        Guard.ThrowIf.Argument.IsNull(database);
        Guard.ThrowIf.Argument.IsNull(dbObject);

        ThrowIfDisposed();

        // With no reactors registered, this return skips creating the environment and the cookie
        // altogether.
        if (_databaseReactors.IsEmpty)
        {
            return;
        }

        try
        {
            // TData is the object itself, so the lambda passes it straight through as dbObj.
            InvokeReactors<Objects.ICadDbObjectReadOnly>(
              (CadEnvironment env,
                                IDatabaseReactor r,
                               CadDatabaseCookie dbCookie,
                                Objects.ICadDbObjectReadOnly dbObj) => r?.ObjectAppended(env, dbCookie, dbObj),
              database,
              dbObject);
        }
        catch (Exception ex)
        {
            // This catch sees failures from building the environment or cookie, and exceptions
            // rethrown from the loop in InvokeReactors. When the handler returns false, a bare
            // throw rethrows with the original stack trace.
            if (!CadApplication.OnUnhandledException(this, ex))
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Same dispatch path as ObjectAppended, calling each reactor's ObjectUnAppended for an object
    /// that is being unappended.
    /// </summary>
    internal void ObjectUnAppended(
    [NotNull]
                     ICadDatabase database,
    [NotNull]
                     Galmeria.CadInterop.Objects.ICadDbObjectReadOnly dbObject)
    {
        Guard.ThrowIf.Argument.IsNull(database);
        Guard.ThrowIf.Argument.IsNull(dbObject);

        ThrowIfDisposed();

        if (_databaseReactors.IsEmpty)
        {
            return;
        }

        try
        {
            InvokeReactors<Objects.ICadDbObjectReadOnly>(
              (
               CadEnvironment env,
                                          IDatabaseReactor r,
                               CadDatabaseCookie dbCookie,
                                Objects.ICadDbObjectReadOnly dbObj) => r?.ObjectUnAppended(env, dbCookie, dbObj),
              database,
              dbObject);
        }
        catch (Exception ex)
        {
            if (!CadApplication.OnUnhandledException(this, ex))
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Same dispatch path, calling each reactor's ObjectReAppended for the given object.
    /// </summary>
    internal void ObjectReAppended(
            [NotNull]
                                                                                ICadDatabase database,
            [NotNull]
                                                                                Objects.ICadDbObjectReadOnly dbObject)
    {
        Guard.ThrowIf.Argument.IsNull(database);
        Guard.ThrowIf.Argument.IsNull(dbObject);

        ThrowIfDisposed();

        if (_databaseReactors.IsEmpty)
        {
            return;
        }

        try
        {
            InvokeReactors<Objects.ICadDbObjectReadOnly>(
              (
                                                                              CadEnvironment env,
                                                             IDatabaseReactor r,
                                               CadDatabaseCookie dbCookie,
                                           Objects.ICadDbObjectReadOnly dbObj) => r?.ObjectReAppended(env, dbCookie, dbObj),
              database,
              dbObject);
        }
        catch (Exception ex)
        {
            if (!CadApplication.OnUnhandledException(this, ex))
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Same dispatch path, calling each reactor's ObjectOpenedForModify for an object being opened
    /// for modification.
    /// </summary>
    internal void ObjectOpenedForModify(
                        [NotNull] ICadDatabase database,
                        [NotNull]
                        Objects.ICadDbObjectReadOnly dbObject)
    {
        Guard.ThrowIf.Argument.IsNull(database);
        Guard.ThrowIf.Argument.IsNull(dbObject);

        ThrowIfDisposed();

        if (_databaseReactors.IsEmpty)
        {
            return;
        }

        try
        {
            InvokeReactors<Objects.ICadDbObjectReadOnly>(
              (
                                                                              CadEnvironment env,
                                                             IDatabaseReactor r,
                                               CadDatabaseCookie dbCookie,
                                           Objects.ICadDbObjectReadOnly dbObj) => r?.ObjectOpenedForModify(env, dbCookie, dbObj),
              database,
              dbObject);
        }
        catch (Exception ex)
        {
            if (!CadApplication.OnUnhandledException(this, ex))
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Same dispatch path, calling each reactor's ObjectModified for the given object.
    /// </summary>
    internal void ObjectModified(
                        [NotNull] ICadDatabase database,
                        [NotNull]
                                                Objects.ICadDbObjectReadOnly dbObject)
    {
        Guard.ThrowIf.Argument.IsNull(database);
        Guard.ThrowIf.Argument.IsNull(dbObject);

        ThrowIfDisposed();

        if (_databaseReactors.IsEmpty)
        {
            return;
        }

        try
        {
            InvokeReactors<Objects.ICadDbObjectReadOnly>(
              (
                                                                              CadEnvironment env,
                                                             IDatabaseReactor r,
                                               CadDatabaseCookie dbCookie,
                                           Objects.ICadDbObjectReadOnly dbObj) => r?.ObjectModified(env, dbCookie, dbObj),
              database,
              dbObject);
        }
        catch (Exception ex)
        {
            if (!CadApplication.OnUnhandledException(this, ex))
            {
                throw;
            }
        }
    }

    /// <summary>
    /// The erased flag needs no null check because it is a bool; it reaches the reactors unchanged
    /// along with the object.
    /// </summary>
    internal void ObjectErased(
                                        [NotNull] ICadDatabase database,
                                        [NotNull]
                                        Objects.ICadDbObjectReadOnly dbObject,
                                        bool erased)
    {
        Guard.ThrowIf.Argument.IsNull(database);
        Guard.ThrowIf.Argument.IsNull(dbObject);

        ThrowIfDisposed();

        if (_databaseReactors.IsEmpty)
        {
            return;
        }

        try
        {
            // InvokeReactors takes a single payload, so the object and the flag are packed into a
            // tuple and unpacked again as Item1 and Item2 inside the lambda.
            InvokeReactors<(Objects.ICadDbObjectReadOnly, bool)>(
              (
                                                                               CadEnvironment env,
                                                              IDatabaseReactor r,
                                                CadDatabaseCookie dbCookie,
                                          (Objects.ICadDbObjectReadOnly, bool) data) => r?.ObjectErased(env, dbCookie, data.Item1, data.Item2),
              database,
              (dbObject, erased));
        }
        catch (Exception ex)
        {
            if (!CadApplication.OnUnhandledException(this, ex))
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Notifies reactors before a header system variable changes. The variable name is the payload
    /// and must not be null.
    /// </summary>
    internal void HeaderSysVarWillChange(
        [NotNull]
                             ICadDatabase database,
        [NotNull]
                                                string name)
    {
        Guard.ThrowIf.Argument.IsNull(database);
        Guard.ThrowIf.Argument.IsNull(name);

        ThrowIfDisposed();

        if (_databaseReactors.IsEmpty)
        {
            return;
        }

        try
        {
            InvokeReactors<string>(
              (
               CadEnvironment env,
                                          IDatabaseReactor r,
                               CadDatabaseCookie dbCookie,
                                string data) => r?.HeaderSysVarWillChange(env,
                                                               dbCookie,
                                                               data),
              database,
              name);
        }
        catch (Exception ex)
        {
            if (!CadApplication.OnUnhandledException(this, ex))
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Counterpart of HeaderSysVarWillChange, notifying reactors after the named header system
    /// variable has changed.
    /// </summary>
    internal void HeaderSysVarChanged(
     [NotNull]
                             ICadDatabase database,
     [NotNull]
                                     string name)
    {
        Guard.ThrowIf.Argument.IsNull(database);
        Guard.ThrowIf.Argument.IsNull(name);

        ThrowIfDisposed();

        if (_databaseReactors.IsEmpty)
        {
            return;
        }

        try
        {
            InvokeReactors<string>(
              (
               CadEnvironment env,
                                          IDatabaseReactor r,
                               CadDatabaseCookie dbCookie,
                                string data) => r?.HeaderSysVarChanged(env,
                                                             dbCookie,
                                                             data),
              database,
              name);
        }
        catch (Exception ex)
        {
            if (!CadApplication.OnUnhandledException(this, ex))
            {
                throw;
            }
        }
    }

    /// <summary>
    /// The application name and the id array are each checked for null, then packed into one tuple
    /// payload. The array itself, not a copy, reaches every reactor, so it can be empty but not
    /// null.
    /// </summary>
    internal void ProxyResurrectionCompleted(
                                 [NotNull] ICadDatabase database,
                                 [NotNull]
                                                         string appName,
                                 [NotNull]
                                                                                             ObjectId[] ids)
    {
        Guard.ThrowIf.Argument.IsNull(database);
        Guard.ThrowIf.Argument.IsNull(appName);
        Guard.ThrowIf.Argument.IsNull(ids);

        ThrowIfDisposed();

        if (_databaseReactors.IsEmpty)
        {
            return;
        }

        try
        {
            // Item1 carries appName and Item2 carries ids, in the order the tuple is built below.
            InvokeReactors<(string,
                     ObjectId[])>(
              (
               CadEnvironment env,
                                                                        IDatabaseReactor r,
                                                         CadDatabaseCookie dbCookie,
                                                    (string, ObjectId[]) data) => r?.ProxyResurrectionCompleted(env,
                                                                                                     dbCookie,
                                                                                                     data.Item1,
                                                                                                     data.Item2),
              database,
              (appName, ids));
        }
        catch (Exception ex)
        {
            if (!CadApplication.OnUnhandledException(this, ex))
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Notifies reactors that the database is going away. The only argument is the database; there
    /// is no payload.
    /// </summary>
    internal void Goodbye(
                [NotNull] ICadDatabase database)
    {
        Guard.ThrowIf.Argument.IsNull(database);

        ThrowIfDisposed();

        if (_databaseReactors.IsEmpty)
        {
            return;
        }

        try
        {
            // Goodbye has no payload, so TData is object and null is passed; the lambda's discard
            // parameter ignores it.
            InvokeReactors<object>(
              (
               CadEnvironment env,
                                          IDatabaseReactor r,
                               CadDatabaseCookie dbCookie,
                                object _) => r?.Goodbye(env,
                                                        dbCookie),
              database,
              null);
        }
        catch (Exception ex)
        {
            if (!CadApplication.OnUnhandledException(this, ex))
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Shared by all event methods. The action adapts the generic signature (environment, reactor,
    /// cookie, payload) to one specific reactor method.
    /// </summary>
    private void InvokeReactors<TData>(
        [NotNull]
                    CadEnvironmentAction<IDatabaseReactor, CadDatabaseCookie, TData> action,
                                                [NotNull] ICadDatabase database,
        [NotNull]
                                                        TData data)
    {
        // One environment serves the whole dispatch and is disposed only after the last reactor
        // returns, or when an exception leaves the method.
        using var env = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);

        // Wraps the database once per dispatch, so every reactor receives the same cookie instance
        // for this event.
        using var cookie = new CadDatabaseCookie(database);
        // Reactors are called in the order they were registered; for example, with reactors A, B
        // and C added in that order, A runs first.
        foreach (IDatabaseReactor r in _databaseReactors)
        {
            try
            {
                // Each call is guarded on its own, so a reactor whose exception the handler
                // absorbs does not stop the reactors after it.
                action.Invoke(env, r, cookie, data);
            }
            catch (Exception ex)
            {
                // When the handler returns false, the rethrow stops the loop. In the example
                // above, if B throws, C is not called for this event.
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }
    }

    #endregion Methods
}
