/*
 * Public invalidator that checks its arguments and disposal state, then unwraps the cookie to its
 * database and passes the list to an internal invalidator.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Guard;
using Nanosoft.Scaffolding;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Services;

internal sealed class ViewInvalidator : Disposable, IViewInvalidator {
    [NotNull]
    private readonly IViewInvalidatorInternal _viewInvalidator;

    internal ViewInvalidator([NotNull] IViewInvalidatorInternal viewInvalidator) {
        ThrowIf.Argument.IsNull(viewInvalidator);
        _viewInvalidator = viewInvalidator;
    }

    public void InvalidateViews(CadDatabaseCookie database, ViewInvalidationList viewInvalidationList) {
        ThrowIf.Argument.IsNull(viewInvalidationList);
        ThrowIf.Argument.IsNull(database);
        // This check comes after the argument checks, so null arguments are reported even on a
        // disposed instance.
        ThrowIfDisposed();
        _viewInvalidator.InvalidateViews(database.Database, viewInvalidationList);
    }
}
