/*
 * Public service with one operation: closing the document identified by a document cookie.
 */
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Services;

[PublicAPI]
public interface IDocumentCloser
{
    void CloseDocument(
        [NotNull]
        CadDocumentCookie cadDocument);
}
