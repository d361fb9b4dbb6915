/*
 * Attaches and detaches selection set reactors through the document's selection set manager, which
 * it casts to its internal contract to reach the reactor methods. Like the other register
 * services, it holds no state and only checks the arguments and disposal before forwarding.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.SelectionSetReactor;
using Nanosoft.Scaffolding;

namespace Galmeria.CadInterop.Services
{
    internal sealed class SelectionSetReactorRegisterInternal : Disposable, ISelectionSetReactorRegister
    {
        public void AddReactor(
            ICadDocument document,
            ISelectionSetReactor selectionSetReactor)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(selectionSetReactor, nameof(selectionSetReactor));
            // The manager is read from the document only after these checks, and one that does not
            // implement ISelectionSetManagerInternal makes the cast throw InvalidCastException.
            ThrowIfDisposed();

            ((ISelectionSetManagerInternal)document.SelectionSetManager).AddReactor(selectionSetReactor);
        }

        /// <summary>
        /// Removal goes to the manager read afresh from the document on each call, the same way
        /// AddReactor reaches it.
        /// </summary>
        public void RemoveReactor(
            ICadDocument document,
            ISelectionSetReactor selectionSetReactor)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(selectionSetReactor, nameof(selectionSetReactor));
            ThrowIfDisposed();

            ((ISelectionSetManagerInternal)document.SelectionSetManager).RemoveReactor(selectionSetReactor);
        }
    }
}
