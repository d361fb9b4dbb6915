/*
 * Public contract for invalidating the views named in a ViewInvalidationList within a database
 * identified by its cookie.
 */
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Services;

[PublicAPI]
public interface IViewInvalidator {
    void InvalidateViews([NotNull] CadDatabaseCookie database, [NotNull] ViewInvalidationList viewInvalidationList);
}
