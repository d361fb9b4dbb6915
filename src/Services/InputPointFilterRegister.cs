/*
 * Sets or clears the input point filter on a document's input point manager; the struct keeps no
 * state of its own.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.InputPointFiltering;

namespace Galmeria.CadInterop.Services;

[PublicAPI]
public readonly ref struct InputPointFilterRegister {
  public void SetInputPointFilter([NotNull] CadDocumentCookie cadDocument, [NotNull] IInputPointFilter inputPointFilter) {
    Guard.ThrowIf.Argument.IsNull(cadDocument);
    Guard.ThrowIf.Argument.IsNull(inputPointFilter);
    cadDocument.Document.InputPointManager.SetInputPointFilter(inputPointFilter);
  }

  /// <summary>
  /// Takes no filter argument; the document's manager is asked to drop its current filter.
  /// </summary>
  public void RemoveInputPointFilter([NotNull] CadDocumentCookie cadDocument) {
    Guard.ThrowIf.Argument.IsNull(cadDocument);
    cadDocument.Document.InputPointManager.RemoveInputPointFilter();
  }

  /// <exclude />
  internal void Dispose() {

  }
}
