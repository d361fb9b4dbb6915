/*
 * Keeps an immutable list of registered document-manager reactors and passes document lifecycle
 * notifications to each one: creation, pending destruction, destruction, lock-mode change and
 * activation. Each notification method checks disposal, returns early when no reactors are
 * registered, then calls one of the InvokeReactors overloads. Each overload builds one
 * CadEnvironment per notification, plus a CadDocumentCookie when a document is given, and hands
 * them to every reactor in turn. A failing reactor's exception goes to
 * CadApplication.OnUnhandledException and is rethrown only when that returns false, so the
 * remaining reactors still run when it returns true. Registering and unregistering replace the
 * array instead of changing it, so a loop that is already running keeps its own snapshot.
 */
using System;
using System.Collections.Immutable;

using JetBrains.Annotations;

using Galmeria.CadInterop.Objects.Primitives;

using Guard;
using Nanosoft.Common.Logging;
using Nanosoft.Scaffolding;

namespace Galmeria.CadInterop.Reactors.ApplicationReactors;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal sealed class DocManagerReactorInternal : Disposable,
                                                  IDocManagerReactorRegistrator,
                                                  IApplicationReactorRegistrator<IDocManagerReactor>
{
    [NotNull]
    private readonly CadEnvironmentInternalProvider _environmentInternalProvider;
    [NotNull]
    private readonly IDocManagerReactorControllerFactory _reactorControllerFactory;
    [NotNull]
    private readonly ILogger _logger;

    /// <summary>
    /// Reassigned as a whole by Add, Remove and Clear; a foreach that has already started
    /// enumerates the value it began with.
    /// </summary>
    [ItemNotNull]
    private ImmutableArray<IDocManagerReactor> _docManagerReactors = ImmutableArray<IDocManagerReactor>.Empty;

    internal DocManagerReactorInternal(
        [NotNull] CadEnvironmentInternalProvider environmentInternalProvider,
        [NotNull] IDocManagerReactorControllerFactory reactorControllerFactory,
        [NotNull] ILogger logger)
    {
        ThrowIf.Argument.IsNull(environmentInternalProvider, nameof(environmentInternalProvider));
        ThrowIf.Argument.IsNull(reactorControllerFactory, nameof(reactorControllerFactory));
        ThrowIf.Argument.IsNull(logger, nameof(logger));

        _environmentInternalProvider = environmentInternalProvider;
        _reactorControllerFactory = reactorControllerFactory;
        _logger = logger;
    }

    /// <summary>
    /// Adding a reactor that is already present stores it again, so it is notified twice per event
    /// and needs two Unregistrate calls to remove.
    /// </summary>
    public void Registrate(IDocManagerReactor reactor)
    {
        ThrowIf.Argument.IsNull(reactor, nameof(reactor));
        ThrowIfDisposed();

        _docManagerReactors = _docManagerReactors.Add(reactor);
    }

    public void Unregistrate(IDocManagerReactor reactor)
    {
        ThrowIf.Argument.IsNull(reactor, nameof(reactor));
        ThrowIfDisposed();

        // An unknown reactor is an error rather than a silent no-op; with duplicates, Remove below
        // drops only the first matching entry.
        if(!_docManagerReactors.Contains(reactor))
        {
            throw new ArgumentException("Inner collection has no current reactor");
        }

        _docManagerReactors = _docManagerReactors.Remove(reactor);
    }

    protected override void FreeManagedResources()
    {
        // Releases the references to all reactors; any later notification or registration fails
        // earlier, at ThrowIfDisposed.
        _docManagerReactors = _docManagerReactors.Clear();
    }

    internal void DocumentCreated([NotNull] ICadDocument document)
    {
        ThrowIf.Argument.IsNull(document, nameof(document));
        ThrowIfDisposed();

        // With no reactors there is nothing to notify, so this skips building the environment and
        // the cookie.
        if(_docManagerReactors.IsEmpty)
        {
            return;
        }

        try
        {
            // The static lambda cannot capture locals, so the environment, reactor and cookie all
            // arrive as parameters.
            InvokeReactors(
                static (env, r, docCookie) => r?.DocumentCreated(env, docCookie),
                document);
        }
        catch(Exception exc)
        {
            // This outer catch covers failures outside the per-reactor loop, such as building the
            // environment or the cookie, and uses the same rethrow rule.
            if(!CadApplication.OnUnhandledException(this, exc))
            {
                throw;
            }
        }
    }

    internal void DocumentToBeDestroyed([NotNull] ICadDocument document)
    {
        ThrowIf.Argument.IsNull(document, nameof(document));
        ThrowIfDisposed();

        if(_docManagerReactors.IsEmpty)
        {
            // The document is still marked closed when nobody is listening.
            document.WasClosed();
            return;
        }

        try
        {
            InvokeReactors(
                static (env, r, docCookie) => r?.DocumentToBeDestroyed(env, docCookie),
                document);
            // Runs only after every reactor has seen the document; if InvokeReactors throws, this
            // line is skipped, even when the outer handler swallows the exception.
            document.WasClosed();
        }
        catch(Exception exc)
        {
            if(!CadApplication.OnUnhandledException(this, exc))
            {
                throw;
            }
        }
    }

    internal void DocumentDestroyed([NotNull] string fileName)
    {
        ThrowIf.Argument.IsNull(fileName, nameof(fileName));
        ThrowIfDisposed();

        if(_docManagerReactors.IsEmpty)
        {
            return;
        }

        try
        {
            InvokeReactors(
                static (env, r, data) => r?.DocumentDestroyed(env, data),
                fileName);
        }
        catch(Exception exc)
        {
            if(!CadApplication.OnUnhandledException(this, exc))
            {
                throw;
            }
        }
    }

    internal void DocumentLockModeChanged(
        [NotNull] ICadDocument document,
        DocLockMode myPreviousMode,
        DocLockMode myCurrentMode,
        DocLockMode currentMode,
        [NotNull] string commandName)
    {
        ThrowIf.Argument.IsNull(document, nameof(document));
        ThrowIf.Argument.IsNull(commandName, nameof(commandName));
        ThrowIfDisposed();

        if(_docManagerReactors.IsEmpty)
        {
            return;
        }

        try
        {
            // One controller is shared by all reactors for this notification and is disposed when
            // the try block exits, after the last reactor has returned.
            using var reactorController = _reactorControllerFactory.Create();

            // Packs the extra arguments into one tuple so they reach the static lambda through the
            // TData parameter; the element names come from the variable names.
            var data = (reactorController,
                        myPreviousMode,
                        myCurrentMode,
                        currentMode,
                        commandName);

            InvokeReactors(
                static (env, r, docCookie, data) => r?.DocumentLockModeChanged(env,
                                                                               data.reactorController,
                                                                               docCookie,
                                                                               data.myPreviousMode,
                                                                               data.myCurrentMode,
                                                                               data.currentMode,
                                                                               data.commandName),
                document,
                data);
        }
        catch(Exception exc)
        {
            if(!CadApplication.OnUnhandledException(this, exc))
            {
                throw;
            }
        }
    }

    internal void DocumentToBeActivated([CanBeNull] ICadDocument documentActivating)
    {
        ThrowIfDisposed();

        if(_docManagerReactors.IsEmpty)
        {
            return;
        }

        try
        {
            if(documentActivating is null)
            {
                // With no document, no cookie is built and each reactor receives the default value
                // of the cookie type.
                InvokeReactors(static (env, r) => r?.DocumentToBeActivated(env, default));
            }
            else
            {
                InvokeReactors(
                    static (env, r, docCookie) => r?.DocumentToBeActivated(env, docCookie),
                    documentActivating);
            }
        }
        catch(Exception exc)
        {
            if(!CadApplication.OnUnhandledException(this, exc))
            {
                throw;
            }
        }
    }

    internal void DocumentToBeDeactivated([CanBeNull] ICadDocument documentActivated)
    {
        ThrowIfDisposed();

        if(_docManagerReactors.IsEmpty)
        {
            return;
        }

        try
        {
            if(documentActivated is null)
            {
                // The null case mirrors DocumentToBeActivated: no cookie is built and reactors get
                // the default cookie value.
                InvokeReactors(static (env, r) => r?.DocumentToBeDeactivated(env, default));
            }
            else
            {
                InvokeReactors(
                    static (env, r, docCookie) => r?.DocumentToBeDeactivated(env, docCookie),
                    documentActivated);
            }
        }
        catch(Exception exc)
        {
            if(!CadApplication.OnUnhandledException(this, exc))
            {
                throw;
            }
        }
    }

    internal void DocumentActivationModified(bool activation)
    {
        ThrowIfDisposed();

        if(_docManagerReactors.IsEmpty)
        {
            return;
        }

        try
        {
            // The bool travels as TData through the data-only overload, so no cookie is created.
            InvokeReactors(
                static (env, r, data) => r?.DocumentActivationModified(env, data),
                activation);
        }
        catch(Exception exc)
        {
            if(!CadApplication.OnUnhandledException(this, exc))
            {
                throw;
            }
        }
    }

    internal void DocumentActivated([CanBeNull] ICadDocument document)
    {
        ThrowIfDisposed();

        if(_docManagerReactors.IsEmpty)
        {
            return;
        }

        try
        {
            if(document is null)
            {
                // The null case is handled the same way as in the other activation notifications:
                // reactors get the default cookie value.
                InvokeReactors(static (env, r) => r?.DocumentActivated(env, default));
            }
            else
            {
                InvokeReactors(
                    static (env, r, docCookie) => r?.DocumentActivated(env, docCookie),
                    document);
            }
        }
        catch(Exception exc)
        {
            if(!CadApplication.OnUnhandledException(this, exc))
            {
                throw;
            }
        }
    }

    /// <summary>
    /// The overloads differ only in what each reactor receives: a document cookie, extra data,
    /// both, or neither.
    /// </summary>
    private void InvokeReactors<TData>(
        [NotNull] CadEnvironmentAction<IDocManagerReactor, CadDocumentCookie, TData> action,
        [NotNull] ICadDocument document,
        [NotNull] TData data)
    {
        // One environment is shared by every reactor in the loop and is disposed when this method
        // returns.
        using var env = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);
        // The cookie is built once for all reactors and disposed after the last one has been
        // called.
        using var docCookie = new CadDocumentCookie(document, true);

        foreach(var reactor in _docManagerReactors)
        {
            try
            {
                // Reactors run in registration order, so a reactor registered twice runs twice.
                action(env, reactor, docCookie, data);
            }
            catch(Exception exc)
            {
                // If the handler returns true, the exception is swallowed and the loop moves on to
                // the next reactor.
                if(!CadApplication.OnUnhandledException(this, exc))
                {
                    throw;
                }
            }
        }
    }

    private void InvokeReactors<TData>(
        [NotNull] CadEnvironmentAction<IDocManagerReactor, TData> action,
        [NotNull] TData data)
    {
        // Same pattern without a document: one shared environment, disposed after the loop.
        using var env = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);

        foreach(var reactor in _docManagerReactors)
        {
            try
            {
                action(env, reactor, data);
            }
            catch(Exception exc)
            {
                if(!CadApplication.OnUnhandledException(this, exc))
                {
                    throw;
                }
            }
        }
    }

    private void InvokeReactors(
        [NotNull] CadEnvironmentAction<IDocManagerReactor> action)
    {
        // Used when there is neither a document nor extra data, for example in the null-document
        // activation paths.
        using var env = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);

        foreach(var reactor in _docManagerReactors)
        {
            try
            {
                action(env, reactor);
            }
            catch(Exception exc)
            {
                if(!CadApplication.OnUnhandledException(this, exc))
                {
                    throw;
                }
            }
        }
    }

    private void InvokeReactors(
        [NotNull] CadEnvironmentAction<IDocManagerReactor, CadDocumentCookie> action,
        [NotNull] ICadDocument document)
    {
        using var env = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);
        // The cookie wraps the given document and lives only for the duration of this loop.
        using var docCookie = new CadDocumentCookie(document, true);

        foreach(var reactor in _docManagerReactors)
        {
            try
            {
                action(env, reactor, docCookie);
            }
            catch(Exception exc)
            {
                if(!CadApplication.OnUnhandledException(this, exc))
                {
                    throw;
                }
            }
        }
    }
}
