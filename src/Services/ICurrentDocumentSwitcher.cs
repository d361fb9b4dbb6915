/*
 * Internal service whose WorkWith takes a document and returns a non-null ICurrentDocumentCookie
 * that the caller must use.
 */
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Services
{
  [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
  internal interface ICurrentDocumentSwitcher
  {
    [MustUseReturnValue]
    [NotNull]
    ICurrentDocumentCookie WorkWith([NotNull] ICadDocument document);
  }
}
