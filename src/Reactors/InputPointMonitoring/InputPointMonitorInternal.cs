/*
 * Sends one input-point notification to every registered monitor and merges their tooltip text
 * into one result. Monitors are kept in an immutable array that Add and Remove replace as a whole,
 * so a pass that is already iterating keeps the snapshot it started with. MonitorInputPoint
 * returns early when nothing is registered. Otherwise it opens one CadEnvironment for the pass and
 * hands it to ProcessInputPointMonitorCallback, which calls each monitor in registration order.
 * Exceptions go to CadApplication.OnUnhandledException and are rethrown only when it returns
 * false.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Text;
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;
using Guard;
using Nanosoft.Common.Logging;
using Nanosoft.Scaffolding;

namespace Galmeria.CadInterop.Reactors.InputPointMonitoring
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal sealed class InputPointMonitorInternal : Disposable
    {
        [NotNull]
        private readonly CadEnvironmentInternalProvider _environmentInternalProvider;

        [NotNull]
        private readonly ILogger _logger;

        /// <summary>
        /// Registration order is call order. Duplicates are allowed, so a monitor added twice is
        /// called twice in each pass.
        /// </summary>
        [ItemNotNull]
        private ImmutableArray<IInputPointMonitor> _inputPointMonitors = ImmutableArray<IInputPointMonitor>.Empty;

        internal InputPointMonitorInternal(
            [NotNull] CadEnvironmentInternalProvider environmentInternalProvider,
            [NotNull] ILogger logger)
        {
            ThrowIf.Argument.IsNull(environmentInternalProvider, nameof(environmentInternalProvider));
            ThrowIf.Argument.IsNull(logger, nameof(logger));

            _environmentInternalProvider = environmentInternalProvider;
            _logger = logger;
        }

        internal void AddInputPointMonitor([NotNull] IInputPointMonitor inputPointMonitor)
        {
            ThrowIf.Argument.IsNull(inputPointMonitor, nameof(inputPointMonitor));
            ThrowIfDisposed();

            _inputPointMonitors = _inputPointMonitors.Add(inputPointMonitor);
        }

        internal void RemoveInputPointMonitor([NotNull] IInputPointMonitor inputPointMonitor)
        {
            ThrowIf.Argument.IsNull(inputPointMonitor, nameof(inputPointMonitor));
            ThrowIfDisposed();

            // Contains and Remove use default equality. Remove drops only the first matching
            // entry, so a monitor added twice needs two removals.
            if (!_inputPointMonitors.Contains(inputPointMonitor))
                throw new ArgumentException("Inner collection has no current reactor");

            _inputPointMonitors = _inputPointMonitors.Remove(inputPointMonitor);
        }

        protected override void FreeManagedResources()
            => _inputPointMonitors = _inputPointMonitors.Clear();

        [NotNull]
        internal InputPointMonitorResult MonitorInputPoint(
            [NotNull] InputPointMonitorParameters inputPointMonitorParameters)
        {
            ThrowIf.Argument.IsNull(inputPointMonitorParameters, nameof(inputPointMonitorParameters));
            ThrowIfDisposed();

            // With no monitors, this returns a no-append result with an empty string and never
            // builds the environment.
            if (_inputPointMonitors.IsEmpty)
                return new InputPointMonitorResult(false, string.Empty);

            try
            {
                using var env = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);
                return ProcessInputPointMonitorCallback(inputPointMonitorParameters, env);
            }
            catch (Exception exception)
            {
                // This catch sees failures from creating or disposing the environment. It also
                // sees any exception that the per-monitor handler declined and rethrew, which then
                // reaches OnUnhandledException a second time.
                if (!CadApplication.OnUnhandledException(this, exception))
                    throw;

                return new InputPointMonitorResult(false, string.Empty);
            }
        }

        [NotNull]
        private InputPointMonitorResult ProcessInputPointMonitorCallback(
            [NotNull] InputPointMonitorParameters inputPointMonitorParameters,
            CadEnvironment cadEnvironment)
        {
            var tooltipBuilder = new StringBuilder();
            foreach (IInputPointMonitor monitor in _inputPointMonitors)
            {
                try
                {
                    InputPointMonitorResult monitorResult = monitor.MonitorInputPoint(cadEnvironment, inputPointMonitorParameters);
                    if (monitorResult.AppendToTooltipString)
                        tooltipBuilder.Append(monitorResult.AdditionalTooltipString);
                }
                catch (Exception exception)
                {
                    if (!CadApplication.OnUnhandledException(this, exception))
                        throw;

                    // Once a monitor's exception is handled, the pass ends: later monitors are not
                    // called and any text already collected is discarded.
                    return new InputPointMonitorResult(false, string.Empty);
                }
            }

            // Texts are joined with no separator. For example, if A returns (true, "x"), B returns
            // (false, "y") and C returns (true, "z"), the result is (true, "xz"). Flagged but
            // empty strings leave Length at 0, so the flag comes back false.
            return new InputPointMonitorResult(tooltipBuilder.Length != 0, tooltipBuilder.ToString());
        }
    }
}
