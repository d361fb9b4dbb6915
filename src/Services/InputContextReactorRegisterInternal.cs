/*
 * Routes input context reactors to a document's input point manager, which it reaches by casting
 * the public document to the internal document contract. Adding and removing are symmetrical: each
 * checks both arguments for null, checks disposal, then forwards the reactor.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.InputContextReactors;
using Nanosoft.Scaffolding;

namespace Galmeria.CadInterop.Services
{
    internal sealed class InputContextReactorRegisterInternal : Disposable, IInputContextReactorRegister
    {
        /// <summary>
        /// This class keeps no list of its own, so the registration state lives only in the
        /// document's input point manager.
        /// </summary>
        public void AddInputContextReactor(
            ICadDocument document,
            IInputContextReactor inputContextReactor)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(inputContextReactor, nameof(inputContextReactor));
            ThrowIfDisposed();

            ((ICadDocumentInternal)document).InputPointManager.AddInputContextReactor(inputContextReactor);
        }

        public void RemoveInputContextReactor(
            ICadDocument document,
            IInputContextReactor inputContextReactor)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(inputContextReactor, nameof(inputContextReactor));
            // A document that does not implement ICadDocumentInternal fails the cast below with
            // InvalidCastException.
            ThrowIfDisposed();

            ((ICadDocumentInternal)document).InputPointManager.RemoveInputContextReactor(inputContextReactor);
        }
    }
}
