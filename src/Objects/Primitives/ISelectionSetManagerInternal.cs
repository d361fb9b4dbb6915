/*
 * Extends the public selection set manager with methods that add and remove selection set
 * reactors, reachable only within this assembly.
 */
using Galmeria.CadInterop.Reactors.SelectionSetReactor;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives
{
    internal interface ISelectionSetManagerInternal : ISelectionSetManager
    {
        void AddReactor([NotNull] ISelectionSetReactor selectionSetReactor);

        void RemoveReactor([NotNull] ISelectionSetReactor selectionSetReactor);
    }
}
