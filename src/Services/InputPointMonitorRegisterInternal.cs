/*
 * Adds and removes input point monitors on a document by casting it to the internal document
 * contract and forwarding the monitor to its input point manager.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.InputPointMonitoring;
using Nanosoft.Scaffolding;

namespace Galmeria.CadInterop.Services
{
    internal sealed class InputPointMonitorRegisterInternal : Disposable, IInputPointMonitorRegister
    {
        /// <summary>
        /// The checks run in a fixed order (document, then monitor, then disposal), so the first
        /// problem found decides which exception is raised.
        /// </summary>
        public void AddInputPointMonitor(ICadDocument cadDocument, IInputPointMonitor inputPointMonitor)
        {
            Guard.ThrowIf.Argument.IsNull(cadDocument, nameof(cadDocument));
            Guard.ThrowIf.Argument.IsNull(inputPointMonitor, nameof(inputPointMonitor));
            ThrowIfDisposed();

            ((ICadDocumentInternal)cadDocument).InputPointManager.AddInputPointMonitor(inputPointMonitor);
        }

        /// <summary>
        /// Removal uses the same cast as adding, so a document that does not implement
        /// ICadDocumentInternal makes it throw InvalidCastException.
        /// </summary>
        public void RemoveInputPointMonitor(ICadDocument cadDocument, IInputPointMonitor inputPointMonitor)
        {
            Guard.ThrowIf.Argument.IsNull(cadDocument, nameof(cadDocument));
            Guard.ThrowIf.Argument.IsNull(inputPointMonitor, nameof(inputPointMonitor));
            ThrowIfDisposed();

            ((ICadDocumentInternal)cadDocument).InputPointManager.RemoveInputPointMonitor(inputPointMonitor);
        }
    }
}
