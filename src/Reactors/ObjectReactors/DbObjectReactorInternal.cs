/*
 * Relays database-object events to every registered IDbObjectReactor. Each event method checks its
 * arguments and disposal, and returns at once when no reactor is registered. Otherwise it calls
 * InvokeReactors with a lambda that selects the matching reactor method plus the event's data.
 * InvokeReactors opens one CadEnvironment per event, shares it across all reactors, and calls them
 * in registration order. Exceptions are passed to CadApplication.OnUnhandledException at two
 * levels, per reactor and per event, and are rethrown only when it returns false.
 */
using System;
using System.Collections.Immutable;
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;
using Guard;
using Nanosoft.Common.Logging;
using Nanosoft.Scaffolding;

namespace Galmeria.CadInterop.Reactors.ObjectReactors
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal sealed class DbObjectReactorInternal : Disposable
    {
        [NotNull]
        private readonly CadEnvironmentInternalProvider _environmentInternalProvider;

        [NotNull]
        private readonly ILogger _logger;

        /// <summary>
        /// Duplicates are allowed, so a reactor added twice receives each event twice. Add and
        /// Remove swap in a new array, so a running loop keeps its snapshot.
        /// </summary>
        [ItemNotNull]
        private ImmutableArray<IDbObjectReactor> _dbObjectReactors = ImmutableArray<IDbObjectReactor>.Empty;

        internal DbObjectReactorInternal(
            [NotNull] CadEnvironmentInternalProvider environmentInternalProvider,
            [NotNull] ILogger logger)
        {
            ThrowIf.Argument.IsNull(environmentInternalProvider, nameof(environmentInternalProvider));
            ThrowIf.Argument.IsNull(logger, nameof(logger));

            _environmentInternalProvider = environmentInternalProvider;
            _logger = logger;
        }

        internal void AddReactor([NotNull] IDbObjectReactor dbObjectReactor)
        {
            // The null check and ThrowIfDisposed run before the array is touched, so a rejected
            // call leaves the registrations unchanged.
            ThrowIf.Argument.IsNull(dbObjectReactor, nameof(dbObjectReactor));
            ThrowIfDisposed();

            _dbObjectReactors = _dbObjectReactors.Add(dbObjectReactor);
        }

        internal void RemoveReactor([NotNull] IDbObjectReactor dbObjectReactor)
        {
            ThrowIf.Argument.IsNull(dbObjectReactor, nameof(dbObjectReactor));
            ThrowIfDisposed();

            // Membership and removal use default equality. Only the first matching entry is
            // removed, and removing an unregistered reactor throws ArgumentException.
            if (!_dbObjectReactors.Contains(dbObjectReactor))
                throw new ArgumentException("Inner collection has no current reactor");

            _dbObjectReactors = _dbObjectReactors.Remove(dbObjectReactor);
        }

        /// <summary>
        /// Reports the array as it is at the moment of the call. Unlike the event methods, it does
        /// not call ThrowIfDisposed.
        /// </summary>
        [MustUseReturnValue]
        internal bool IsEmpty() => _dbObjectReactors.IsEmpty;

        /// <summary>
        /// Replaces the array with an empty one, dropping every reference to registered reactors.
        /// </summary>
        protected override void FreeManagedResources() 
            => _dbObjectReactors = _dbObjectReactors.Clear();

        /// <summary>
        /// This is the pattern for every event method below: argument check, disposal check, empty
        /// short-circuit, then InvokeReactors inside a catch. The methods differ only in the
        /// reactor method the lambda calls and the data passed.
        /// </summary>
        internal void Cancelled([NotNull] ICadDbObjectReadOnly dbObject)
        {
            ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            ThrowIfDisposed();

            // With no reactors, the method returns before any CadEnvironment is created.
            if (_dbObjectReactors.IsEmpty)
                return;

            // The outer catch sees failures from creating or disposing the environment. It also
            // sees any exception the per-reactor handler declined and rethrew, which then reaches
            // OnUnhandledException a second time.
            try
            {
                InvokeReactors(
                    (env, r, data) => r?.Cancelled(env, data),
                    dbObject);
            }
            catch (Exception exception)
            {
                // When the handler accepts the exception, the method returns normally, and the
                // caller gets no signal that a reactor failed.
                if (!CadApplication.OnUnhandledException(this, exception))
                    throw;
            }
        }

        internal void Copied([NotNull] ICadDbObjectReadOnly dbObject, [NotNull] ICadDbObjectReadOnly newObject)
        {
            ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            ThrowIf.Argument.IsNull(newObject, nameof(newObject));
            ThrowIfDisposed();

            if (_dbObjectReactors.IsEmpty)
                return;

            try
            {
                // The lambda captures no locals. Both objects travel as a value tuple through the
                // TData parameter and are unpacked as Item1 and Item2.
                InvokeReactors(
                    (env, r, data) => r?.Copied(env, data.Item1, data.Item2),
                    (dbObject, newObject));
            }
            catch (Exception exception)
            {
                if (!CadApplication.OnUnhandledException(this, exception))
                    throw;
            }
        }

        internal void Erased([NotNull] ICadDbObjectReadOnly dbObject, bool erased)
        {
            ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            ThrowIfDisposed();

            if (_dbObjectReactors.IsEmpty)
                return;

            try
            {
                // This uses the same tuple pattern: the erased flag rides along as Item2 and is
                // passed to each reactor unchanged, so one method serves both values of the flag.
                InvokeReactors(
                    (env, r, data) => r?.Erased(env, data.Item1, data.Item2),
                    (dbObject, erased));
            }
            catch (Exception exception)
            {
                if (!CadApplication.OnUnhandledException(this, exception))
                    throw;
            }
        }

        internal void Goodbye([NotNull] ICadDbObjectReadOnly dbObject)
        {
            ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            ThrowIfDisposed();

            if (_dbObjectReactors.IsEmpty)
                return;

            try
            {
                InvokeReactors(
                    (env, r, data) => r?.Goodbye(env, data),
                    dbObject);
            }
            catch (Exception exception)
            {
                if (!CadApplication.OnUnhandledException(this, exception))
                    throw;
            }
        }

        internal void OpenedForModify([NotNull] ICadDbObjectReadOnly dbObject)
        {
            ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            ThrowIfDisposed();

            if (_dbObjectReactors.IsEmpty)
                return;

            try
            {
                InvokeReactors(
                    (env, r, data) => r?.OpenedForModify(env, data),
                    dbObject);
            }
            catch (Exception exception)
            {
                if (!CadApplication.OnUnhandledException(this, exception))
                    throw;
            }
        }

        internal void Modified([NotNull] ICadDbObjectReadOnly dbObject)
        {
            ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            ThrowIfDisposed();

            if (_dbObjectReactors.IsEmpty)
                return;

            try
            {
                InvokeReactors(
                    (env, r, data) => r?.Modified(env, data),
                    dbObject);
            }
            catch (Exception exception)
            {
                if (!CadApplication.OnUnhandledException(this, exception))
                    throw;
            }
        }

        internal void SubObjModified([NotNull] ICadDbObjectReadOnly dbObject)
        {
            ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            ThrowIfDisposed();

            if (_dbObjectReactors.IsEmpty)
                return;

            try
            {
                InvokeReactors(
                    (env, r, data) => r?.SubObjModified(env, data),
                    dbObject);
            }
            catch (Exception exception)
            {
                if (!CadApplication.OnUnhandledException(this, exception))
                    throw;
            }
        }

        internal void ModifyUndone([NotNull] ICadDbObjectReadOnly dbObject)
        {
            ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            ThrowIfDisposed();

            if (_dbObjectReactors.IsEmpty)
                return;

            try
            {
                InvokeReactors(
                    (env, r, data) => r?.ModifyUndone(env, data),
                    dbObject);
            }
            catch (Exception exception)
            {
                if (!CadApplication.OnUnhandledException(this, exception))
                    throw;
            }
        }

        internal void ModifiedXData([NotNull] ICadDbObjectReadOnly dbObject)
        {
            ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            ThrowIfDisposed();

            if (_dbObjectReactors.IsEmpty)
                return;

            try
            {
                InvokeReactors(
                    (env, r, data) => r?.ModifiedXData(env, data),
                    dbObject);
            }
            catch (Exception exception)
            {
                if (!CadApplication.OnUnhandledException(this, exception))
                    throw;
            }
        }

        internal void Unappended([NotNull] ICadDbObjectReadOnly dbObject)
        {
            ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            ThrowIfDisposed();

            if (_dbObjectReactors.IsEmpty)
                return;

            try
            {
                InvokeReactors(
                    (env, r, data) => r?.Unappended(env, data),
                    dbObject);
            }
            catch (Exception exception)
            {
                if (!CadApplication.OnUnhandledException(this, exception))
                    throw;
            }
        }

        internal void Reappended([NotNull] ICadDbObjectReadOnly dbObject)
        {
            ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            ThrowIfDisposed();

            if (_dbObjectReactors.IsEmpty)
                return;

            try
            {
                InvokeReactors(
                    (env, r, data) => r?.Reappended(env, data),
                    dbObject);
            }
            catch (Exception exception)
            {
                if (!CadApplication.OnUnhandledException(this, exception))
                    throw;
            }
        }

        /// <summary>
        /// Takes an ObjectId rather than an object, so there is no argument check here, only the
        /// disposal check.
        /// </summary>
        internal void ObjectClosed(ObjectId id)
        {
            ThrowIfDisposed();

            if (_dbObjectReactors.IsEmpty)
                return;

            try
            {
                InvokeReactors(
                    (env, r, data) => r?.ObjectClosed(env, data),
                    id);
            }
            catch (Exception exception)
            {
                if (!CadApplication.OnUnhandledException(this, exception))
                    throw;
            }
        }

        /// <summary>
        /// Generic over the event's data, so every event method shares this one loop. The
        /// environment is created before the first reactor runs and disposed after the last one
        /// returns, whether the loop ends normally or by a rethrow.
        /// </summary>
        private void InvokeReactors<TData>([NotNull] CadEnvironmentAction<IDbObjectReactor, TData> action, TData data)
        {
            using var env = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);
            foreach (IDbObjectReactor reactor in _dbObjectReactors)
            {
                try
                {
                    // A reactor whose exception the handler accepts does not stop the loop, and
                    // the next reactor still receives the event. For example, with reactors A, B
                    // and C where B throws, A and C both run. This differs from input-point
                    // monitoring, where a handled failure ends the pass.
                    action(env, reactor, data);
                }
                catch (Exception exception)
                {
                    if (!CadApplication.OnUnhandledException(this, exception))
                        throw;
                }
            }
        }
    }
}
