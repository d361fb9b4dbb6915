/*
 * Collects view ids grouped by window and records which of them get invalidated. The constructor
 * builds a set of viewport object ids for each window and a list of distinct windows, read by
 * index through WindowsCount and GetWindowAt. TrySetInvalidated takes ids out of those sets and
 * adds each one it takes to InvalidatedViews, so no view is recorded twice.
 */
using System.Collections.Generic;
using System.Linq;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

[PublicAPI]
public sealed class ViewInvalidationList {
    [NotNull]
    private IReadOnlyList<int> _windows;
    [NotNull]
    private readonly Dictionary<int, HashSet<nint>> _viewportsInWindow = new();
    [NotNull]
    private readonly List<GsViewId> _invalidated = new();

    public ViewInvalidationList([NotNull] IReadOnlyList<GsViewId> viewIds) {
        ThrowIf.Argument.IsNull(viewIds);
        var windowsSet = new HashSet<int>();
        foreach (var viewId in viewIds) {
            windowsSet.Add(viewId.WindowId);
            if (_viewportsInWindow.TryGetValue(viewId.WindowId, out var viewportsSet)) {
                viewportsSet.Add(viewId.ViewObjectId);
            } else {
                _viewportsInWindow.Add(viewId.WindowId, new HashSet<nint> { viewId.ViewObjectId });
            }
        }

        // Window order follows the set's enumeration order, not the input order.
        _windows = windowsSet.ToList();
    }

    [NotNull]
    public IReadOnlyList<GsViewId> InvalidatedViews => _invalidated;

    public int WindowsCount() => _windows.Count;

    public int GetWindowAt(int position) => _windows[position];

    /// <summary>
    /// Repeated calls fail: (1, 5) returns true once, then false because 5 has already been
    /// removed; unknown windows or viewports also return false.
    /// </summary>
    public bool TrySetInvalidated(int windowId, nint viewportObjectId) {
        var invalidated = _viewportsInWindow.TryGetValue(windowId, out var viewportsSet) &&
                          viewportsSet.Remove(viewportObjectId);
        if (invalidated) {
            _invalidated.Add(new GsViewId(windowId, viewportObjectId));
        }

        return invalidated;
    }
}
