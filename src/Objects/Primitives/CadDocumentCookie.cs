using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// An add-in's handle to a document. Its selection and input point cookies stop working once it is
/// disposed.
/// </summary>
[PublicAPI]
public sealed class CadDocumentCookie : IDisposable
{
    internal CadDocumentCookie([NotNull] ICadDocument document, bool isCadContext)
    {
        Guard.ThrowIf.Argument.IsNull(document);

        Document = document;
        SelectionSetManager = new SelectionSetManagerCookie(document.SelectionSetManager, isCadContext);
        InputPointManager = new InputPointManagerCookie(document.InputPointManager);
    }

    [NotNull]
    internal ICadDocument Document { get; }

    [NotNull]
    public SelectionSetManagerCookie SelectionSetManager { get; }

    [NotNull]
    public InputPointManagerCookie InputPointManager { get; }

    public void Dispose()
    {
        SelectionSetManager.Dispose();
        InputPointManager.Dispose();
    }
}
