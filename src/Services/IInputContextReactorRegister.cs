/*
 * Public registrar that attaches input-context reactors to a document and detaches them. Both
 * calls take the same document-cookie and reactor pair to identify which attachment is meant.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.InputContextReactors;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Services;

[PublicAPI]
public interface IInputContextReactorRegister
{
    void AddInputContextReactor(
        [NotNull]
        CadDocumentCookie document,
        [NotNull]
        IInputContextReactor inputContextReactor);

    void RemoveInputContextReactor(
        [NotNull]
        CadDocumentCookie document,
        [NotNull]
        IInputContextReactor inputContextReactor);
}
