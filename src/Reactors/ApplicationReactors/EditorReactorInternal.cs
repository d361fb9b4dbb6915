/*
 * Fans editor events out to every registered editor reactor. Each notification method checks its
 * arguments and the disposal state, returns at once when no reactor is registered, and otherwise
 * calls one of four InvokeReactors overloads with a static lambda that names the reactor callback
 * and carries the event data. Each overload builds one CadEnvironment, plus one CadDatabaseCookie
 * when a database is involved, shares it across all reactors for that event, and disposes it when
 * the loop ends. Exceptions go to CadApplication.OnUnhandledException both per reactor and per
 * event, and are rethrown only when it returns false.
 */
using System.Collections.Immutable;
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;
using Guard;
using Nanosoft.Common.Logging;
using Nanosoft.Scaffolding;

namespace Galmeria.CadInterop.Reactors.ApplicationReactors;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal sealed class EditorReactorInternal : Disposable, IEditorReactorRegistrator, IApplicationReactorRegistrator<IEditorReactor>
{
    [NotNull]
    private readonly CadEnvironmentInternalProvider _environmentInternalProvider;

    [NotNull]
    private readonly ILogger _logger;

    /// <summary>
    /// Replaced whole on every change rather than mutated, so a loop in InvokeReactors keeps the
    /// array it started with even if a callback registers or removes reactors; duplicates are
    /// allowed.
    /// </summary>
    [ItemNotNull]
    private ImmutableArray<IEditorReactor> _editorReactors = ImmutableArray<IEditorReactor>.Empty;

    internal EditorReactorInternal([NotNull] CadEnvironmentInternalProvider environmentInternalProvider, [NotNull] ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(environmentInternalProvider);
        Guard.ThrowIf.Argument.IsNull(logger);

        _environmentInternalProvider = environmentInternalProvider;
        _logger = logger;
    }

    /// <summary>
    /// The argument is checked before the disposal state, so a null reactor raises the guard's
    /// error even on a disposed instance.
    /// </summary>
    public void Registrate(IEditorReactor editorReactor)
    {
        Guard.ThrowIf.Argument.IsNull(editorReactor);

        ThrowIfDisposed();

        // Adding the same reactor again appends a second entry, which is then called twice per
        // event.
        _editorReactors = _editorReactors.Add(editorReactor);
    }

    public void Unregistrate(IEditorReactor editorReactor)
    {
        Guard.ThrowIf.Argument.IsNull(editorReactor);

        ThrowIfDisposed();

        // Removing a reactor that was never added is an error rather than a no-op; Remove takes
        // out only the first match, so a reactor added twice needs two calls.
        if (!_editorReactors.Contains(editorReactor))
        {
            throw new ArgumentException("Inner collection has no current reactor");
        }
        _editorReactors = _editorReactors.Remove(editorReactor);
    }

    protected override void FreeManagedResources()
    {
        // Disposal only forgets the reactors; it does not dispose them.
        _editorReactors = _editorReactors.Clear();
    }

    internal void InitialDwgFileOpenComplete([NotNull] ICadDatabase database)
    {
        Guard.ThrowIf.Argument.IsNull(database);

        ThrowIfDisposed();

        // Returning early avoids building an environment and cookie when no reactor is registered;
        // the arguments are still validated above.
        if (_editorReactors.IsEmpty)
        {
            return;
        }

        try
        {
            // The lambda is static, so it captures nothing and gets everything through its
            // environment, reactor and cookie parameters; the null-conditional call skips a null
            // entry without throwing.
            InvokeReactors(static (env, r, dbCookie) => r?.InitialDwgFileOpenComplete(env, dbCookie), database);
        }
#pragma warning disable CA1031
        catch (Exception e)
#pragma warning restore CA1031
        {
            // A reactor exception that the handler declined inside InvokeReactors is rethrown
            // there and lands in this catch, where the handler is asked again about the same
            // exception; if it now returns true the exception is swallowed, but the reactors after
            // the failing one were already skipped. Failures while creating the environment or
            // cookie also land here.
            if (!CadApplication.OnUnhandledException(this, e))
            {
                throw;
            }
        }
    }

    internal void EndDwgOpen([NotNull] string filename, [NotNull] ICadDatabase database)
    {
        Guard.ThrowIf.Argument.IsNull(filename);
        Guard.ThrowIf.Argument.IsNull(database);

        ThrowIfDisposed();

        if (_editorReactors.IsEmpty)
        {
            return;
        }

        try
        {
            // The filename travels as the generic data and reaches the reactor before the cookie,
            // the reverse of the order SaveComplete and BeginSave use.
            InvokeReactors(static (env, r, dbCookie, data) => r?.EndDwgOpen(env, data, dbCookie), database, filename);
        }
#pragma warning disable CA1031
        catch (Exception e)
#pragma warning restore CA1031
        {
            if (!CadApplication.OnUnhandledException(this, e))
            {
                throw;
            }
        }
    }

    internal void CommandWillStart([NotNull] string interName)
    {
        Guard.ThrowIf.Argument.IsNull(interName);

        ThrowIfDisposed();

        if (_editorReactors.IsEmpty)
        {
            return;
        }

        try
        {
            // Command events carry only the command name and use the overload without a database
            // cookie; the start, end, cancel and fail methods differ only in the callback they
            // name.
            InvokeReactors(static (env, r, data) => r?.CommandWillStart(env, data), interName);
        }
#pragma warning disable CA1031
        catch (Exception e)
#pragma warning restore CA1031
        {
            if (!CadApplication.OnUnhandledException(this, e))
            {
                throw;
            }
        }
    }

    internal void CommandEnded([NotNull] string interName)
    {
        Guard.ThrowIf.Argument.IsNull(interName);

        ThrowIfDisposed();

        if (_editorReactors.IsEmpty)
        {
            return;
        }

        try
        {
            InvokeReactors(static (env, r, data) => r?.CommandEnded(env, data), interName);
        }
#pragma warning disable CA1031
        catch (Exception e)
#pragma warning restore CA1031
        {
            if (!CadApplication.OnUnhandledException(this, e))
            {
                throw;
            }
        }
    }

    internal void CommandCanceled([NotNull] string interName)
    {
        Guard.ThrowIf.Argument.IsNull(interName);

        ThrowIfDisposed();

        if (_editorReactors.IsEmpty)
        {
            return;
        }

        try
        {
            InvokeReactors(static (env, r, data) => r?.CommandCanceled(env, data), interName);
        }
#pragma warning disable CA1031
        catch (Exception e)
#pragma warning restore CA1031
        {
            if (!CadApplication.OnUnhandledException(this, e))
            {
                throw;
            }
        }
    }

    internal void CommandFailed([NotNull] string interName)
    {
        Guard.ThrowIf.Argument.IsNull(interName);

        ThrowIfDisposed();

        if (_editorReactors.IsEmpty)
        {
            return;
        }

        try
        {
            InvokeReactors(static (env, r, data) => r?.CommandFailed(env, data), interName);
        }
#pragma warning disable CA1031
        catch (Exception e)
#pragma warning restore CA1031
        {
            if (!CadApplication.OnUnhandledException(this, e))
            {
                throw;
            }
        }
    }

    internal void SaveComplete([NotNull] ICadDatabase database, [NotNull] string actualName, bool isAutoSave)
    {
        Guard.ThrowIf.Argument.IsNull(database);
        Guard.ThrowIf.Argument.IsNull(actualName);

        ThrowIfDisposed();

        if (_editorReactors.IsEmpty)
        {
            return;
        }

        try
        {
            // Two values are packed into a named value tuple so they fit the single generic data
            // slot, and the lambda reads them back by name; being a generic argument, the tuple is
            // passed without boxing.
            InvokeReactors(static (env, r, dbCookie, data) => r?.SaveComplete(env, dbCookie, data.actualName, data.isAutoSave), database,
                (actualName, isAutoSave));
        }
#pragma warning disable CA1031
        catch (Exception e)
#pragma warning restore CA1031
        {
            if (!CadApplication.OnUnhandledException(this, e))
            {
                throw;
            }
        }
    }

    internal void DatabaseConstructed([NotNull] ICadDatabase database)
    {
        Guard.ThrowIf.Argument.IsNull(database);

        ThrowIfDisposed();

        if (_editorReactors.IsEmpty)
        {
            return;
        }

        try
        {
            InvokeReactors(static (env, r, dbCookie) => r?.DatabaseConstructed(env, dbCookie), database);
        }
#pragma warning disable CA1031
        catch (Exception e)
#pragma warning restore CA1031
        {
            if (!CadApplication.OnUnhandledException(this, e))
            {
                throw;
            }
        }
    }

    internal void DatabaseToBeDestroyed([NotNull] ICadDatabase database)
    {
        Guard.ThrowIf.Argument.IsNull(database);

        ThrowIfDisposed();

        if (_editorReactors.IsEmpty)
        {
            return;
        }

        try
        {
            // The cookie wraps a database about to be destroyed and is disposed before this method
            // returns.
            InvokeReactors(static (env, r, dbCookie) => r?.DatabaseToBeDestroyed(env, dbCookie), database);
        }
#pragma warning disable CA1031
        catch (Exception e)
#pragma warning restore CA1031
        {
            if (!CadApplication.OnUnhandledException(this, e))
            {
                throw;
            }
        }
    }

    internal void BeginDeepClone([NotNull] ICadDatabase databaseTo, [NotNull] DbIdMappingCookie idMapping)
    {
        Guard.ThrowIf.Argument.IsNull(databaseTo);
        Guard.ThrowIf.Argument.IsNull(idMapping);

        ThrowIfDisposed();

        if (_editorReactors.IsEmpty)
        {
            return;
        }

        try
        {
            // The target database becomes the cookie and the id mapping goes through as data;
            // AbortDeepClone and EndDeepClone pass only the mapping and get no cookie.
            InvokeReactors(static (env, r, dbCookie, data) => r?.BeginDeepClone(env, dbCookie, data), databaseTo, idMapping);
        }
#pragma warning disable CA1031
        catch (Exception e)
#pragma warning restore CA1031
        {
            if (!CadApplication.OnUnhandledException(this, e))
            {
                throw;
            }
        }
    }

    internal void AbortDeepClone([NotNull] DbIdMappingCookie idMapping)
    {
        Guard.ThrowIf.Argument.IsNull(idMapping);

        ThrowIfDisposed();

        if (_editorReactors.IsEmpty)
        {
            return;
        }

        try
        {
            InvokeReactors(static (env, r, data) => r?.AbortDeepClone(env, data), idMapping);
        }
#pragma warning disable CA1031
        catch (Exception e)
#pragma warning restore CA1031
        {
            if (!CadApplication.OnUnhandledException(this, e))
            {
                throw;
            }
        }
    }

    internal void EndDeepClone([NotNull] DbIdMappingCookie idMapping)
    {
        Guard.ThrowIf.Argument.IsNull(idMapping);

        ThrowIfDisposed();

        if (_editorReactors.IsEmpty)
        {
            return;
        }

        try
        {
            InvokeReactors(static (env, r, data) => r?.EndDeepClone(env, data), idMapping);
        }
#pragma warning disable CA1031
        catch (Exception e)
#pragma warning restore CA1031
        {
            if (!CadApplication.OnUnhandledException(this, e))
            {
                throw;
            }
        }
    }

    internal void BeginQuit()
    {
        ThrowIfDisposed();

        if (_editorReactors.IsEmpty)
        {
            return;
        }

        try
        {
            // Quitting carries no event data, so each reactor gets only the environment.
            InvokeReactors(static (env, r) => r?.BeginQuit(env));
        }
#pragma warning disable CA1031
        catch (Exception e)
#pragma warning restore CA1031
        {
            if (!CadApplication.OnUnhandledException(this, e))
            {
                throw;
            }
        }
    }

    internal void BeginSave([NotNull] ICadDatabase database, [CanBeNull] string? intendedName, bool isAutoSave)
    {
        // Only the database is guarded: the intended name may be null and is passed through
        // unchanged inside the tuple.
        Guard.ThrowIf.Argument.IsNull(database);

        ThrowIfDisposed();

        if (_editorReactors.IsEmpty)
        {
            return;
        }

        try
        {
            InvokeReactors(static (env, r, dbCookie, data) => r?.BeginSave(env, dbCookie, data.intendedName, data.isAutoSave),
                database, (intendedName, isAutoSave));
        }
#pragma warning disable CA1031
        catch (Exception e)
#pragma warning restore CA1031
        {
            if (!CadApplication.OnUnhandledException(this, e))
            {
                throw;
            }
        }
    }

    #region Private methods

    /// <summary>
    /// Runs the action for each reactor against one shared environment, disposed after the last
    /// reactor. A failing reactor is reported to the unhandled-exception handler; if the handler
    /// returns true the loop moves on to the next reactor, otherwise the exception is rethrown and
    /// the later reactors are skipped.
    /// </summary>
    private void InvokeReactors([NotNull] CadEnvironmentAction<IEditorReactor> action)
    {
        using var environment = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);
        foreach (var reactor in _editorReactors)
        {
            try
            {
                action.Invoke(environment, reactor);
            }
#pragma warning disable CA1031
            catch (Exception e)
#pragma warning restore CA1031
            {
                if (!CadApplication.OnUnhandledException(this, e))
                {
                    throw;
                }
            }
        }
    }

    /// <summary>
    /// Same loop with one data value that every reactor receives in turn.
    /// </summary>
    private void InvokeReactors<TData>([NotNull] CadEnvironmentAction<IEditorReactor, TData> action, TData data)
    {
        using var environment = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);

        foreach (var reactor in _editorReactors)
        {
            try
            {
                action.Invoke(environment, reactor, data);
            }
#pragma warning disable CA1031
            catch (Exception e)
#pragma warning restore CA1031
            {
                if (!CadApplication.OnUnhandledException(this, e))
                {
                    throw;
                }
            }
        }
    }

    private void InvokeReactors<TData>([NotNull] CadEnvironmentAction<IEditorReactor, CadDatabaseCookie, TData> action,
        [NotNull] ICadDatabase database, [NotNull] TData data)
    {
        using var environment = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);
        // The cookie is created after the environment and, by the order of the using declarations,
        // disposed before it, once every reactor has run; all reactors get the same cookie
        // instance.
        using var dbCookie = new CadDatabaseCookie(database);
        foreach (var reactor in _editorReactors)
        {
            try
            {
                action.Invoke(environment, reactor, dbCookie, data);
            }
#pragma warning disable CA1031
            catch (Exception e)
#pragma warning restore CA1031
            {
                if (!CadApplication.OnUnhandledException(this, e))
                {
                    throw;
                }
            }
        }
    }

    /// <summary>
    /// Variant for events whose only data is the database, such as DatabaseConstructed and
    /// DatabaseToBeDestroyed.
    /// </summary>
    private void InvokeReactors([NotNull] CadEnvironmentAction<IEditorReactor, CadDatabaseCookie> action, [NotNull] ICadDatabase database)
    {
        using var environment = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);
        using var dbCookie = new CadDatabaseCookie(database);
        foreach (var reactor in _editorReactors)
        {
            try
            {
                action.Invoke(environment, reactor, dbCookie);
            }
#pragma warning disable CA1031
            catch (Exception e)
#pragma warning restore CA1031
            {
                if (!CadApplication.OnUnhandledException(this, e))
                {
                    throw;
                }
            }
        }
    }

    #endregion
}
