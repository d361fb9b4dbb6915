/*
 * Attaches and detaches input context reactors on a document's input point manager; the struct
 * keeps no state, so a reactor added through one instance can be removed through another.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.InputContextReactors;

namespace Galmeria.CadInterop.Services;

[PublicAPI]
public readonly ref struct InputContextReactorRegister {
  public void AddInputContextReactor([NotNull] CadDocumentCookie document, [NotNull] IInputContextReactor inputContextReactor) {
    Guard.ThrowIf.Argument.IsNull(document);
    Guard.ThrowIf.Argument.IsNull(inputContextReactor);
    document.Document.InputPointManager.AddInputContextReactor(inputContextReactor);
  }

  /// <summary>
  /// Checks the same two arguments as the add method before passing the removal to the document's
  /// input point manager.
  /// </summary>
  public void RemoveInputContextReactor([NotNull] CadDocumentCookie document, [NotNull] IInputContextReactor inputContextReactor) {
    Guard.ThrowIf.Argument.IsNull(document);
    Guard.ThrowIf.Argument.IsNull(inputContextReactor);
    document.Document.InputPointManager.RemoveInputContextReactor(inputContextReactor);
  }

  /// <exclude />
  internal void Dispose() {
  }
}
