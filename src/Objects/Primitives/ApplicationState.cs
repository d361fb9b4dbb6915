/*
 * Value type carrying the current document cookie; that cookie may be null, and a default instance
 * also holds null.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

[PublicAPI]
public struct ApplicationState
{
    public ApplicationState([CanBeNull] CadDocumentCookie currentDocument) => CurrentDocument = currentDocument;

    [CanBeNull]
    public CadDocumentCookie CurrentDocument { get; }
}
