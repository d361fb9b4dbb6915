// Stand-in CAD host: what one document of the host keeps for its reactors (input context, point
// monitors, the point filter, selection) and its views. Not a CAD system.
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.InputContextReactors;
using Galmeria.CadInterop.Reactors.InputPointFiltering;
using Galmeria.CadInterop.Reactors.InputPointMonitoring;
using Galmeria.CadInterop.Reactors.SelectionSetReactor;
using Galmeria.CadInterop.Services;

namespace Galmeria.Cad.Stub;

/// <summary>
/// The per-document dispatchers that a host makes for each document, the document's current
/// selection and its views; it raises their events at the host's moments.
/// </summary>
internal sealed class StubDocumentReactors(StubCadHost host, ICadDocument document)
{
	/// <summary>The stand-in's drawing window, in pixels.</summary>
	private const double WindowWidth = 800, WindowHeight = 600;

	private static nuint _lastViewId;
	private readonly List<nuint> _views = [++_lastViewId];
	private ViewProps? _view;

	internal InputContextReactorInternal InputContext { get; } = new(host.Gate.EnvironmentInternalProvider, host.Logger);
	internal InputPointMonitorInternal PointMonitors { get; } = new(host.Gate.EnvironmentInternalProvider, host.Logger);
	internal InputPointFilterInternal PointFilter { get; } = new(host.Gate.EnvironmentInternalProvider, host.Logger);
	internal SelectionSetReactorInternal SelectionReactors { get; } = new(host.Gate.EnvironmentInternalProvider, host.Logger);

	/// <summary>The pickfirst selection of the document.</summary>
	internal SelectionSet Selection { get; private set; } = SelectionSet.Empty;

	/// <summary>The entities under the cursor at the last input point.</summary>
	internal EntitiesUnderCursorMonitorData UnderCursor { get; private set; } = new([], []);

	/// <summary>The osnap point of the last input point, if a mode snapped it.</summary>
	internal CadPoint3D? Snapped { get; private set; }

	/// <summary>Sets the selection; the reactors hear of it when it differs from the one before.</summary>
	internal void SetSelection(SelectionSet selectionSet, ICadDatabase database)
	{
		var changed = !Ids(Selection).SequenceEqual(Ids(selectionSet));
		Selection = selectionSet;
		if (changed)
			SelectionReactors.SelectionChanged(selectionSet, database);
	}

	/// <summary>The current view, the first one: the whole window until a zoom sets it.</summary>
	internal ViewProps View => _view ??= new ViewProps(CadMatrix3D.Identity, new CadPoint2D(0, 0), new CadPoint2D(1, 1),
		new CadPoint2D(1 / WindowWidth, 1 / WindowHeight), _views[0]);

	internal static IEnumerable<ObjectId> Ids(SelectionSet selectionSet)
		=> selectionSet.Items.IsValid ? selectionSet.Items.AsEnumerable().Select(i => i.Id) : [];

	/// <summary>
	/// What a host does with each input point of a prompt: the active custom osnap modes may snap
	/// it, the filter may move it or ask for another, then the monitors add their tooltip texts,
	/// which the host shows (the stand-in writes the tooltip to its output). Returns the point the
	/// prompt gives back, or null to prompt again.
	/// </summary>
	internal CadPoint3D? ProcessInputPoint(CadPoint3D lastPoint, CadPoint3D rawPoint, ObjectId[] entitiesUnderCursor)
	{
		// The stand-in draws no graphics, so each entity under the cursor has the marker 0.
		var markers = entitiesUnderCursor.Select(_ => new GsMarker(0)).ToArray();
		UnderCursor = new EntitiesUnderCursorMonitorData(entitiesUnderCursor, markers);
		var snap = host.Osnaps.Snap(((StubDocument)document).Database, rawPoint, lastPoint);
		Snapped = snap?.Point;
		var (history, snapped) = snap is { } s ? (PointHistory.Osnapped, s.Point) : (PointHistory.None, rawPoint);
		using var cookie = new CadDocumentCookie(document, true);
		var filtered = PointFilter.ProcessInputPoint(new InputPointFilterParameters(null, cookie, true, history,
			lastPoint, rawPoint, rawPoint, rawPoint, snapped, entitiesUnderCursor, markers, [], [], snapped, snap?.Tooltip ?? string.Empty));
		if (filtered.Retry)
			return null;
		var point = filtered.ChangedPoint ? filtered.NewPoint : snapped;
		var tooltip = filtered.ChangedTooltipStr ? filtered.NewTooltipString : snap?.Tooltip ?? string.Empty;
		var monitored = PointMonitors.MonitorInputPoint(new InputPointMonitorParameters(null, cookie, true, history,
			lastPoint, rawPoint, rawPoint, rawPoint, snapped, entitiesUnderCursor, markers, [], [], point, tooltip));
		if (monitored.AppendToTooltipString)
			tooltip += monitored.AdditionalTooltipString;
		if (tooltip.Length > 0)
			host.Output.WriteLine($"Tooltip: {tooltip}");
		return point;
	}

	/// <summary>Splits the window into the given number of views (VPORTS); the reactors get the whole new set.</summary>
	internal void SetViewCount(int count)
	{
		if (count < 1 || count == _views.Count)
			return;
		while (_views.Count < count)
			_views.Add(++_lastViewId);
		_views.RemoveRange(count, _views.Count - count);
		using var cookie = new CadDocumentCookie(document, true);
		host.Gate.ViewReactor.ViewsSetChanged(cookie, _views.ToHashSet());
	}

	/// <summary>
	/// Shows the extents in the current view, the first one: the world-to-eye matrix centres them and
	/// fits their larger side to the unit square, times the scale.
	/// </summary>
	internal void ZoomTo(DbExtents extents, double scale)
	{
		var (min, max) = (extents.MinPoint, extents.MaxPoint);
		var size = Math.Max(max.X - min.X, max.Y - min.Y);
		var factor = size > 0 ? scale / size : scale;
		var (x, y, z) = ((min.X + max.X) / 2, (min.Y + max.Y) / 2, (min.Z + max.Z) / 2);
		var worldToEye = new CadMatrix3D([
			factor, 0, 0, -factor * x,
			0, factor, 0, -factor * y,
			0, 0, factor, -factor * z,
			0, 0, 0, 1,
		]);
		var view = new ViewProps(worldToEye, new CadPoint2D(0, 0), new CadPoint2D(1, 1),
			new CadPoint2D(1 / WindowWidth, 1 / WindowHeight), _views[0]);
		_view = view;
		using var cookie = new CadDocumentCookie(document, true);
		host.Gate.ViewReactor.ViewUpdated(cookie, view);
	}
}
