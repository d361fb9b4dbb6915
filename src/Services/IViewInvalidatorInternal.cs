/*
 * Internal counterpart that takes the database object itself rather than a cookie.
 */
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Services;

internal interface IViewInvalidatorInternal {
    void InvalidateViews([NotNull] ICadDatabase database, [NotNull] ViewInvalidationList viewInvalidationList);
}
