/*
 * Sends command strings to the CAD command line through ICadCommandLineManagerInternal, sending
 * InterruptCommand ahead of every string passed to TrySendStringToExecute. It can also interrupt
 * the command line of a chosen database's document. TryInterruptAsync does its document work
 * inside _dispatcher.Execute: it activates the target document unless it is already active, sends
 * the interrupt, waits on the dispatcher, then reactivates the document that was active before.
 * Database ids are turned into documents through _databaseProvider and _docManager.
 */
namespace Galmeria.CadInterop.Services
{
    using Galmeria.CadInterop.Objects.Primitives;
    using JetBrains.Annotations;
    using Nanosoft.Scaffolding;
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    [UsedImplicitly]
    internal sealed class CadCommandLineManager : Disposable, ICadCommandLineManager
    {
        /// <summary>
        /// Sent RetryCount (2) times in a row with echo off, and the result of each send is
        /// ignored.
        /// </summary>
        private const String InterruptCommand = "\x3";
        private const Int32 RetryCount = 2;

        [NotNull]
        private readonly ICadCommandLineManagerInternal _cadCommandLineManager;


        [NotNull]
        private readonly ICadDatabaseProviderInternal _databaseProvider;


        [NotNull]
        private readonly IDocManager _docManager;


        [NotNull]
        private readonly IGalmeriaDispatcher _dispatcher;


        public CadCommandLineManager([NotNull] IGalmeriaDispatcher dispatcher, [NotNull] ICadDatabaseProviderInternal databaseProvider,
            [NotNull] IDocManager docManager, [NotNull] ICadCommandLineManagerInternal commandLineManager)
        {
            Guard.ThrowIf.Argument.IsNull(dispatcher, nameof(dispatcher));
            Guard.ThrowIf.Argument.IsNull(docManager, nameof(docManager));
            Guard.ThrowIf.Argument.IsNull(databaseProvider, nameof(databaseProvider));
            Guard.ThrowIf.Argument.IsNull(commandLineManager, nameof(commandLineManager));
            _databaseProvider = databaseProvider;
            _docManager = docManager;
            _dispatcher = dispatcher;
            _cadCommandLineManager = commandLineManager;
        }

        public Boolean TrySendStringToExecute(String @string, Boolean activate = true, Boolean wrapUpInactiveDoc = false, Boolean echoString = true)
        {
            Guard.ThrowIf.Argument.IsNull(@string, nameof(@string));
            ThrowIfDisposed();
            SendStringToInterrupt(activate, wrapUpInactiveDoc);
            return _cadCommandLineManager.TrySendStringToExecute(@string, activate, wrapUpInactiveDoc, echoString);
        }

        public Boolean CanSendStringToExecute()
        {
            ThrowIfDisposed();
            return _cadCommandLineManager.CanSendStringToExecute();
        }


        public async Task TryInterruptAsync(CadDatabaseId databaseId)
        {
            ThrowIfDisposed();
            Guard.ThrowIf.Argument.IsNull(databaseId, nameof(databaseId));
            CadDatabaseId? initialActiveDocumentDatabaseId = null;
            Boolean success = false;
            _dispatcher.Execute(() =>
            {
                initialActiveDocumentDatabaseId = _docManager.ActiveDocument()?.Database.Id;
                // If no document is active, initialActiveDocumentDatabaseId is null, Equals is
                // false and activation is tried. When activation also fails, nothing is sent and
                // the method returns without waiting.
                if (databaseId.Equals(initialActiveDocumentDatabaseId) || TryActivateDocument(databaseId))
                {
                    success = true;
                    SendStringToInterrupt();
                }
            });
            if (!success)
            {
                return;
            }
            // ConfigureAwait(true) resumes on the captured context, so the reactivation below is
            // issued from the context that started the call.
            await LetCadProcessTheInputAsync().ConfigureAwait(true);
            // Restores the earlier document only when the call switched away from one. When no
            // document was active at the start, there is nothing to restore, and a failed
            // reactivation is ignored.
            if (!databaseId.Equals(initialActiveDocumentDatabaseId) && initialActiveDocumentDatabaseId != null)
            {
                _dispatcher.Execute(() => TryActivateDocument(initialActiveDocumentDatabaseId));
            }
        }

        private void SendStringToInterrupt(Boolean activate = true, Boolean wrapUpInactiveDoc = false)
        {
            for (Int32 i = 0; i < RetryCount; ++i)
            {
                _cadCommandLineManager.TrySendStringToExecute(InterruptCommand, activate, wrapUpInactiveDoc, echoString: false);
            }
        }


        /// <summary>
        /// Returns false when the id has no known database or that database has no document. The
        /// document is activated only when both lookups succeed.
        /// </summary>
        private Boolean TryActivateDocument([NotNull] CadDatabaseId databaseId)
        {
            if (!_databaseProvider.TryProvide(databaseId, out var database))
            {
                return false;
            }
            var document = _docManager.Document(database);
            if (document is null)
            {
                return false;
            }
            document.Activate();
            return true;
        }

        /// <summary>
        /// On the dispatcher's own thread, Task.Yield returns control to the current context before
        /// the caller continues. From any other thread, an empty action is run through the
        /// dispatcher at ApplicationIdle priority, so only the wait matters, not the action.
        /// </summary>
        private async Task LetCadProcessTheInputAsync()
        {
            if (_dispatcher.ThreadId == Environment.CurrentManagedThreadId)
            {
                await Task.Yield();
            }
            else
            {
                _dispatcher.Execute(() => { }, GalmeriaDispatcherPriority.ApplicationIdle, CancellationToken.None);
            }
        }
    }
}
