/*
 * Runs queued context actions on the dispatcher in time-limited batches. RunQueuePumping starts a
 * background loop that checks the executor every 100 ms. While the executor has work, the loop
 * sends batches to the dispatcher one after another. Each batch pumps actions until 100 ms have
 * passed, the queue is empty or a stop is requested. Done actions are reported one at a time, and
 * failed ones are reported together after the batch. StopQueuePumping cancels the shared token
 * source, which is checked at every loop level.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Guard;
using Nanosoft.Common.Logging;
using Nanosoft.Scaffolding;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Context
{
    internal sealed class CadContextExecutorManager : Disposable, ICadContextExecutorManager
    {
        [NotNull]
        private readonly CadEnvironmentProvider _environmentProvider;
        [NotNull]
        private readonly ICadContextExecutorInternal _contextExecutor;
        [NotNull]
        private readonly ILogger _logger;
        [NotNull]
        private readonly IGalmeriaDispatcher _dispatcher;
        /// <summary>
        /// This stop signal is checked by the outer loop, the drain loop, the dispatched callback
        /// and the batch loop. It is never replaced, so a pumping loop started after cancellation
        /// exits at once.
        /// </summary>
        [NotNull]
        private readonly CancellationTokenSource _tokenSource = new CancellationTokenSource();

        [UsedImplicitly]
        internal CadContextExecutorManager([NotNull] IGalmeriaDispatcher dispatcher,
            [NotNull] CadEnvironmentProvider environmentProvider, [NotNull] ICadContextExecutorInternal contextExecutor,
            [NotNull] ILogger logger)
        {
            ThrowIf.Argument.IsNull(dispatcher, nameof(dispatcher));
            ThrowIf.Argument.IsNull(environmentProvider, nameof(environmentProvider));
            ThrowIf.Argument.IsNull(contextExecutor, nameof(contextExecutor));
            ThrowIf.Argument.IsNull(logger, nameof(logger));

            _dispatcher = dispatcher;
            _environmentProvider = environmentProvider;
            _contextExecutor = contextExecutor;
            _logger = logger;
        }

        public void RunQueuePumping()
        {
            ThrowIfDisposed();
            // The task is started and not awaited, so this method returns at once.
            Task.Run(async () =>
            {
                var period = TimeSpan.FromMilliseconds(100);
                var limit =TimeSpan.FromMilliseconds(100);
                while (!_tokenSource.IsCancellationRequested)
                {
                    // Batches follow one another without delay while work remains; the delay
                    // applies only once the queue reports empty.
                    while (!_contextExecutor.IsEmpty() && !_tokenSource.IsCancellationRequested)
                    {
                        PumpQueue(limit);
                    }
                    await Task.Delay(period);
                }
            });
        }

        public void StopQueuePumping()
        {
            ThrowIfDisposed();
            _tokenSource.Cancel();
        }

        private void PumpQueue(TimeSpan limit)
        {
            _dispatcher.Invoke(() =>
            {
                // The callback can run after StopQueuePumping was called while it waited on the
                // dispatcher, so cancellation is checked again here.
                if (_tokenSource.IsCancellationRequested)
                {
                    return;
                }
                try
                {
                    using var cadEnvironment =
                        new CadEnvironment(_environmentProvider.CadEnvironment, _logger, false);
                    var stopWatch = Stopwatch.StartNew();
                    // The list is allocated only on the first failure, so the null check after the
                    // loop tells whether any action failed.
                    List<Action<ICadEnvironment>> failedActions = null!;
                    do
                    {
                        var result = _contextExecutor.Pump(cadEnvironment);
                        // Results other than Failed and Done are not acted on.
                        switch (result.ActionInvokeResult)
                        {
                            case ActionInvokeResult.Failed:
                                failedActions ??= new List<Action<ICadEnvironment>>();
                                failedActions.Add(result.Action);
                                break;
                            case ActionInvokeResult.Done:
                                var action = result.Action;
                                ThrowIf.Variable.IsNull(action, nameof(action));
                                _contextExecutor.OnActionDone(action);
                                break;
                        }
                    } while ((stopWatch.Elapsed < limit) && !_contextExecutor.IsEmpty() 
                        && !_tokenSource.IsCancellationRequested);
                    if (failedActions != null)
                    {
                        // Failures are reported once per batch, after all pumping in that batch is
                        // finished.
                        _contextExecutor.OnActionsFailed(failedActions);
                    }
                    stopWatch.Stop();
                }
                catch (Exception ex)
                {
                    // The exception is rethrown out of the dispatcher call unless the handler
                    // returns true.
                    if (!CadApplication.OnUnhandledException(this, ex))
                        throw;
                }
            });
        }
    }
}
