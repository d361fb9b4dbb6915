/*
 * Keeps the deserialization reactors and notifies each one when a database object or entity has
 * been deserialized. Each notification creates one CadEnvironment, passes it with the object to
 * the reactors in registration order, and disposes it afterwards. Exceptions are offered to
 * CadApplication.OnUnhandledException and rethrown only when it returns false. Disposal throws
 * while any reactor is still registered.
 */
namespace Galmeria.CadInterop.Services
{
    using System;
    using System.Collections.Immutable;
    using System.Linq;
    using Galmeria.CadInterop.Objects.CustomObjects;
    using Galmeria.CadInterop.Reactors.ObjectReactors;
    using JetBrains.Annotations;
    using Nanosoft.Common.Logging;
    using Nanosoft.Extensions;
    using Nanosoft.Scaffolding;

    [UsedImplicitly]
    internal sealed class DbObjectDeserializationReactorManagerInternal : Disposable, IDbObjectDeserializationReactorManager, IDbObjectDeserializationNotifier
    {
        [NotNull]
        private readonly CadEnvironmentInternalProvider _environmentInternalProvider;


        [NotNull]
        private readonly ILogger _logger;


        /// <summary>
        /// The array is replaced on each add or remove, never changed in place. A notification
        /// keeps iterating the array it started with, so changes made during a notification take
        /// effect from the next one.
        /// </summary>
        [ItemNotNull]
        private ImmutableArray<IDbObjectDeserializationReactor> _reactors = ImmutableArray<IDbObjectDeserializationReactor>.Empty;

        internal DbObjectDeserializationReactorManagerInternal([NotNull] CadEnvironmentInternalProvider environmentInternalProvider, [NotNull] ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(environmentInternalProvider, nameof(environmentInternalProvider));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _environmentInternalProvider = environmentInternalProvider;
            _logger = logger;
        }

        public void NotifyDeserialized(CadDbObjectBase cadDbObjectBase)
        {
            ThrowIfDisposed();
            Guard.ThrowIf.Argument.IsNull(cadDbObjectBase, nameof(cadDbObjectBase));
            try
            {
                // The static lambda captures nothing, and the object travels through the data
                // argument. An exception rethrown by InvokeReactors lands in this catch and is
                // offered to OnUnhandledException a second time.
                InvokeReactors(static (environment, reactor, data) => reactor?.ObjectDeserialized(environment, data), cadDbObjectBase);
            }
            catch (Exception e)
            {
                if (!CadApplication.OnUnhandledException(this, e))
                {
                    throw;
                }
            }
        }

        public void NotifyDeserialized(CadDbEntityBase cadDbEntityBase)
        {
            ThrowIfDisposed();
            Guard.ThrowIf.Argument.IsNull(cadDbEntityBase, nameof(cadDbEntityBase));
            try
            {
                InvokeReactors(static (environment, reactor, data) => reactor?.ObjectDeserialized(environment, data), cadDbEntityBase);
            }
            catch (Exception e)
            {
                if (!CadApplication.OnUnhandledException(this, e))
                {
                    throw;
                }
            }
        }

        public void AddDeserializationReactor(IDbObjectDeserializationReactor deserializationReactor)
        {
            ThrowIfDisposed();
            Guard.ThrowIf.Argument.IsNull(deserializationReactor, nameof(deserializationReactor));
            // Duplicates are allowed, and a reactor added twice is called twice per notification.
            _reactors = _reactors.Add(deserializationReactor);
        }

        public void RemoveDeserializationReactor(IDbObjectDeserializationReactor deserializationReactor)
        {
            ThrowIfDisposed();
            Guard.ThrowIf.Argument.IsNull(deserializationReactor, nameof(deserializationReactor));
            if (!_reactors.Contains(deserializationReactor))
            {
                throw new ArgumentException($"Inner collection has no current reactor");
            }
            // ImmutableArray.Remove drops only the first matching entry, so a reactor added twice
            // needs two removals.
            _reactors = _reactors.Remove(deserializationReactor);
        }

        protected override void FreeUnmanagedResources()
        {
            // Throws, listing each leftover reactor by ToString, so every add must be paired with
            // a removal before disposal.
            if (!_reactors.IsEmpty())
            {
                var exceptionText = _reactors.Select(r => r?.ToString());
                throw new Exception("Next deserialization reactors was not deregistered: " + String.Join(", ", exceptionText));
            }
        }

        private void InvokeReactors<TData>([NotNull] CadEnvironmentAction<IDbObjectDeserializationReactor, TData> action, TData data)
        {
            using var environment = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);
            foreach (var reactor in _reactors)
            {
                try
                {
                    // Each reactor runs in its own try, so an exception that OnUnhandledException
                    // handles does not stop the others. A rethrow ends the loop, and the remaining
                    // reactors are skipped for this object.
                    action(environment, reactor, data);
                }
                catch (Exception e)
                {
                    if (!CadApplication.OnUnhandledException(this, e))
                    {
                        throw;
                    }
                }
            }
        }
    }
}
