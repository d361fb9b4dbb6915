/*
 * Public view reactor contract: ViewUpdated carries one ViewProps value, and ViewsSetChanged
 * delivers a read-only set of nuint view ids. Each takes a document cookie rather than a
 * CadEnvironment.
 */
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;
using System.Collections.Generic;

#nullable enable
namespace Galmeria.CadInterop.Reactors.ViewReactor
{
  [PublicAPI]
  public interface IViewReactor
  {
    void ViewUpdated(CadDocumentCookie documentCookie, ViewProps viewProps);

    void ViewsSetChanged(
      CadDocumentCookie documentCookie,
      IReadOnlySet<nuint> actualViewIds);
  }
}
