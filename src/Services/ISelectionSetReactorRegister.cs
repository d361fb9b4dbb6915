/*
 * Public registrar that attaches selection-set reactors to a document and detaches them. Add and
 * remove both take the document cookie together with the reactor instance.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.SelectionSetReactor;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Services;

[PublicAPI]
public interface ISelectionSetReactorRegister
{
    void AddReactor(
        [NotNull]
        CadDocumentCookie document,
        [NotNull]
        ISelectionSetReactor selectionSetReactor);

    void RemoveReactor(
        [NotNull]
        CadDocumentCookie document,
        [NotNull]
        ISelectionSetReactor selectionSetReactor);
}
