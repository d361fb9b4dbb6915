/*
 * Keeps an ordered list of input-context reactors and sends the begin and end quiescent-state
 * notifications to each of them. Callers register and unregister reactors, then call
 * BeginQuiescentState or EndQuiescentState. Both of those go through InvokeReactors, which wraps
 * one CadEnvironment around the whole pass. Exceptions are reported through
 * CadApplication.OnUnhandledException once per reactor and again around the pass, and are rethrown
 * only when that call returns false.
 */
using System;
using System.Collections.Immutable;
using JetBrains.Annotations;
using Nanosoft.Common.Logging;
using Nanosoft.Scaffolding;

namespace Galmeria.CadInterop.Reactors.InputContextReactors
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal sealed class InputContextReactorInternal : Disposable
    {
        /// <summary>
        /// Replaced with a new immutable array on each add, remove or clear, so a pass that is
        /// already iterating keeps its own snapshot even if a reactor changes the registrations.
        /// </summary>
        [ItemNotNull]
        private ImmutableArray<IInputContextReactor> _inputContextReactors = ImmutableArray<IInputContextReactor>.Empty;

        [NotNull]
        private readonly CadEnvironmentInternalProvider _environmentInternalProvider;

        [NotNull]
        private readonly ILogger _logger;

        internal InputContextReactorInternal([NotNull]CadEnvironmentInternalProvider environmentInternalProvider, [NotNull]ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(environmentInternalProvider, nameof(environmentInternalProvider));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _environmentInternalProvider = environmentInternalProvider;
            _logger = logger;
        }

        internal void AddInputContextReactor([NotNull]IInputContextReactor inputContextReactor)
        {
            Guard.ThrowIf.Argument.IsNull(inputContextReactor, nameof(inputContextReactor));
            ThrowIfDisposed();
            // Duplicates are allowed; a reactor added twice is notified twice per pass and needs
            // two removals.
            _inputContextReactors = _inputContextReactors.Add(inputContextReactor);
        }

        internal void RemoveInputContextReactor([NotNull]IInputContextReactor inputContextReactor)
        {
            Guard.ThrowIf.Argument.IsNull(inputContextReactor, nameof(inputContextReactor));
            ThrowIfDisposed();
            // Removing a reactor that is not registered throws rather than being ignored; when
            // duplicates exist, only the first matching entry is removed.
            if (!_inputContextReactors.Contains(inputContextReactor))
                throw new ArgumentException("Inner collection has no current reactor");

            _inputContextReactors = _inputContextReactors.Remove(inputContextReactor);
        }

        protected override void FreeManagedResources()
        {
            _inputContextReactors = _inputContextReactors.Clear();
        }

        internal void BeginQuiescentState()
        {
            ThrowIfDisposed();
            // With no reactors, the early return avoids building a CadEnvironment at all.
            if (_inputContextReactors.IsEmpty)
                return;
            try
            {
                InvokeReactors((env, r) => r?.BeginQuiescentState(env));
            }
            catch (Exception ex)
            {
                // This outer handler covers failures in creating or disposing the environment, and
                // any reactor exception that InvokeReactors rethrew.
                if (CadApplication.OnUnhandledException(this, ex))
                    return;
                throw;
            }
        }

        internal void EndQuiescentState()
        {
            ThrowIfDisposed();
            if (_inputContextReactors.IsEmpty)
                return;
            try
            {
                InvokeReactors((env, r) => r?.EndQuiescentState(env));
            }
            catch (Exception ex)
            {
                if (CadApplication.OnUnhandledException(this, ex))
                    return;
                throw;
            }
        }

        private void InvokeReactors([NotNull]CadEnvironmentAction<IInputContextReactor> action)
        {
            using (var environment = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true))
            {
                // A failing reactor does not stop the pass when OnUnhandledException returns true;
                // the remaining reactors still run inside the same environment.
                foreach (var reactor in _inputContextReactors)
                {
                    try
                    {
                        action(environment, reactor);
                    }
                    catch (Exception ex)
                    {
                        if (CadApplication.OnUnhandledException(this, ex))
                            continue;
                        throw;
                    }
                }
            }
        }
    }
}
