/*
 * Internal switcher whose WorkWith takes a document and returns a non-null current-document cookie
 * that callers are expected not to discard.
 */
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Services;

internal interface ICurrentDocumentSwitcherInternal
{
    [MustUseReturnValue]
    [NotNull]
    ICurrentDocumentCookie WorkWith([NotNull] ICadDocument document);
}
