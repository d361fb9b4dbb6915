/*
 * Adds and removes input point monitors on a document's input point manager, while the filter
 * register sets a single filter; this struct keeps no state.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.InputPointMonitoring;

namespace Galmeria.CadInterop.Services;

[PublicAPI]
public readonly ref struct InputPointMonitorRegister {
  public void AddInputPointMonitor([NotNull] CadDocumentCookie cadDocument, [NotNull] IInputPointMonitor inputPointMonitor) {
    Guard.ThrowIf.Argument.IsNull(cadDocument);
    Guard.ThrowIf.Argument.IsNull(inputPointMonitor);
    cadDocument.Document.InputPointManager.AddInputPointMonitor(inputPointMonitor);
  }

  /// <summary>
  /// Both arguments are null-checked before the document is touched, so a null fails with an
  /// argument error.
  /// </summary>
  public void RemoveInputPointMonitor([NotNull] CadDocumentCookie cadDocument, [NotNull] IInputPointMonitor inputPointMonitor) {
    Guard.ThrowIf.Argument.IsNull(cadDocument);
    Guard.ThrowIf.Argument.IsNull(inputPointMonitor);
    cadDocument.Document.InputPointManager.RemoveInputPointMonitor(inputPointMonitor);
  }

  /// <exclude />
  internal void Dispose() {

  }
}
