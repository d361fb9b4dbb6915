using Galmeria.CadInterop.Objects.Primitives;

namespace Galmeria.CadInterop.Services;

/// <summary>
/// Closes documents directly through their wrapper; holds no state, so Dispose has nothing to
/// release.
/// </summary>
[PublicAPI]
public readonly ref struct DocumentCloser {
  /// <summary>
  /// Close document. If have unsaved changes, they will be lost
  /// </summary>
  /// <param name="cadDocument"></param>
  public void CloseDocument([NotNull] CadDocumentCookie cadDocument) {
    Guard.ThrowIf.Argument.IsNull(cadDocument);
    cadDocument.Document.Close();
  }

  /// <exclude />
  internal void Dispose() {
  }
}
