/*
 * Public registrar holding an input point filter per document. Setting it takes the filter, while
 * removal takes only the document cookie and no filter instance.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.InputPointFiltering;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Services;

[PublicAPI]
public interface IInputPointFilterRegister
{
    void SetInputPointFilter(
        [NotNull]
        CadDocumentCookie cadDocument,
        [NotNull]
        IInputPointFilter inputPointFilter);

    void RemoveInputPointFilter(
        [NotNull]
        CadDocumentCookie cadDocument);
}
