// Stand-in CAD host: context menus, palette sets and custom osnap modes. Not a CAD system: a right
// click is the host command MENU, an osnap pick a point typed at a prompt.
using Galmeria.CadInterop;
using Galmeria.CadInterop.CadPalettes;
using Galmeria.CadInterop.CustomOsnapMode;
using Galmeria.CadInterop.EditorContextMenu;
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.Objects.Primitives;

namespace Galmeria.Cad.Stub;

/// <summary>Context menus attached to registered classes; a right click asks them for their menu.</summary>
internal sealed class StubContextMenus(StubCadHost host) : IContextMenuFactory, IEditorUIContextMenuManager
{
	private readonly Dictionary<nint, (CadObjectDescriptor Class, EditorUIContextMenuInternal Menu)> _attached = [];
	private readonly Dictionary<nuint, StubContextMenu> _detached = [];

	IContextMenuInternal IContextMenuFactory.Create() => new StubContextMenu(this);

	MenuDescriptor IEditorUIContextMenuManager.AddMenu(CadObjectDescriptor descriptor, IEditorUIContextMenu editorUIContextMenu)
	{
		if (!host.CustomObjects.IsRegistered(descriptor))
			throw new ArgumentException("The descriptor is not one of a registered class.", nameof(descriptor));
		var handle = host.CustomObjects.NextHandle();
		var provider = new CadEnvironmentProvider(host.Gate.EnvironmentInternalProvider.CadEnvironment, host.Logger);
		_attached.Add(handle, (descriptor, new EditorUIContextMenuInternal(editorUIContextMenu, provider)));
		return new MenuDescriptor(handle);
	}

	void IEditorUIContextMenuManager.RemoveMenu(MenuDescriptor descriptor)
	{
		if (!_attached.Remove(descriptor.MenuPtr))
			throw new ArgumentException("No menu is attached with this descriptor.", nameof(descriptor));
	}

	internal nuint Keep(StubContextMenu menu)
	{
		var handle = (nuint)host.CustomObjects.NextHandle();
		_detached.Add(handle, menu);
		return handle;
	}

	/// <summary>
	/// A right click over custom entities: each menu attached to the class of one of them gives its
	/// items for those of its class.
	/// </summary>
	internal IReadOnlyList<StubContextMenu> RightClick(IReadOnlyCollection<CadDbEntityBase> picked)
	{
		var menus = new List<StubContextMenu>();
		foreach (var (@class, menu) in _attached.Values.ToList())
		{
			var ids = picked.Where(host.CustomObjects.ClassOf(@class).IsInstanceOfType).Select(p => p.ObjectId).ToArray();
			if (ids.Length == 0)
				continue;
			var shown = _detached[menu.GetContextMenu(ids)];
			shown.Source = menu;
			menus.Add(shown);
		}
		return menus;
	}

	/// <summary>The user chooses the item with this label, in a menu or one of its popups; an unknown label runs nothing.</summary>
	internal static bool Choose(IEnumerable<StubContextMenu> menus, string label)
	{
		foreach (var menu in menus)
		{
			if (menu.Find(label) is not { } index)
				continue;
			menu.Source.OnCommand(index);
			return true;
		}
		return false;
	}
}

/// <summary>A context menu: items with their command index, and popups.</summary>
internal sealed class StubContextMenu(StubContextMenus menus) : IContextMenuInternal
{
	private readonly List<(uint Index, string Label)> _items = [];
	private readonly List<(string Label, StubContextMenu Menu)> _popups = [];

	internal IReadOnlyList<(uint Index, string Label)> Items => _items;
	internal IReadOnlyList<(string Label, StubContextMenu Menu)> Popups => _popups;
	internal bool IsDetached { get; private set; }
	internal bool IsDisposed { get; private set; }
	internal EditorUIContextMenuInternal Source { get; set; }

	void IContextMenu.AppendMenuItem(uint index, string label)
	{
		ObjectDisposedException.ThrowIf(IsDisposed, this);
		_items.Add((index, label));
	}

	IContextMenu IContextMenu.AppendPopupMenuItem(string label)
	{
		ObjectDisposedException.ThrowIf(IsDisposed, this);
		var popup = new StubContextMenu(menus);
		_popups.Add((label, popup));
		return popup;
	}

	/// <summary>Shows the items, then each popup with its items below it.</summary>
	internal void Print(TextWriter output, string indent = "")
	{
		foreach (var (_, label) in _items)
			output.WriteLine(indent + label);
		foreach (var (label, popup) in _popups)
		{
			output.WriteLine($"{indent}{label} >");
			popup.Print(output, indent + "  ");
		}
	}

	internal uint? Find(string label)
		=> _items.Where(i => i.Label == label).Select(i => (uint?)i.Index).FirstOrDefault()
			?? _popups.Select(p => p.Menu.Find(label)).FirstOrDefault(i => i != null);

	/// <summary>The host takes the menu over; disposing the wrapper afterwards leaves it alone.</summary>
	nuint IContextMenuInternal.Detach()
	{
		ObjectDisposedException.ThrowIf(IsDisposed, this);
		if (IsDetached)
			throw new InvalidOperationException("The menu was already detached.");
		IsDetached = true;
		return menus.Keep(this);
	}

	public void Dispose() => IsDisposed = !IsDetached;
}

/// <summary>Palette sets, one per name.</summary>
internal sealed class StubPalettes : ICadPaletteManager
{
	private readonly Dictionary<string, StubPaletteSet> _sets = [];

	internal IReadOnlyDictionary<string, StubPaletteSet> Sets => _sets;

	ICadPaletteSet ICadPaletteManager.CreatePaletteSet(string name, CadPaletteSetParameters parameters)
	{
		if (string.IsNullOrWhiteSpace(name))
			throw new ArgumentException("A palette set needs a name.", nameof(name));
		ArgumentNullException.ThrowIfNull(parameters);
		if (_sets.ContainsKey(name))
			throw new InvalidOperationException($"A palette set {name} exists already.");
		return _sets[name] = new StubPaletteSet(name, parameters);
	}
}

/// <summary>A palette set of the host.</summary>
internal sealed record StubPaletteSet(string Name, CadPaletteSetParameters Parameters) : ICadPaletteSet;

/// <summary>Custom osnap modes for registered entity classes, turned on and off by name.</summary>
internal sealed class StubOsnaps(StubCadHost host) : ICustomOsnapManager, ICustomOsnapActivator
{
	private readonly List<(ICustomOsnapMode Mode, CustomOsnapModeInternal Internal)> _modes = [];
	private readonly HashSet<string> _active = [];

	internal IReadOnlySet<string> Active => _active;

	void ICustomOsnapManager.AddCustomOsnapMode(CadObjectDescriptor descriptor, ICustomOsnapMode customOsnapMode)
	{
		if (!host.CustomObjects.IsRegistered(descriptor))
			throw new ArgumentException("The descriptor is not one of a registered class.", nameof(descriptor));
		if (_modes.Any(m => m.Mode == customOsnapMode || m.Internal.Name == customOsnapMode.Name))
			throw new ArgumentException($"An osnap mode {customOsnapMode.Name} exists already.", nameof(customOsnapMode));
		var provider = host.Gate.EnvironmentInternalProvider;
		var modeInternal = new CustomOsnapModeInternal(customOsnapMode,
			new CustomOsnapInfoInternal(provider, customOsnapMode.CustomOsnapInfo, host.Logger),
			new GlyphInternal(provider, customOsnapMode.Glyph, host.Logger),
			new CadObjectDescriptor(host.CustomObjects.NextHandle()), descriptor);
		_modes.Add((customOsnapMode, modeInternal));
	}

	void ICustomOsnapManager.RemoveCustomOsnapMode(ICustomOsnapMode customOsnapMode)
	{
		var index = _modes.FindIndex(m => m.Mode == customOsnapMode);
		if (index < 0)
			throw new ArgumentException("The osnap mode was not added.", nameof(customOsnapMode));
		_active.Remove(_modes[index].Internal.Name);
		_modes.RemoveAt(index);
	}

	void ICustomOsnapActivator.ActivateOsnapMode(string mode) => _active.Add(Find(mode).Name);

	void ICustomOsnapActivator.DeactivateOsnapMode(string mode) => _active.Remove(Find(mode).Name);

	private CustomOsnapModeInternal Find(string name)
		=> _modes.Select(m => m.Internal).FirstOrDefault(m => m.Name == name)
			?? throw new ArgumentException($"No osnap mode {name}.", nameof(name));

	/// <summary>How far outside an entity's extents a typed point still snaps to it, in drawing units.</summary>
	private const double PickBox = 1;

	/// <summary>
	/// A point typed at a prompt: while a mode is active, the custom entities near it are snapped
	/// to; null when nothing snaps.
	/// </summary>
	internal (string Tooltip, CadPoint3D Point)? Snap(StubDatabase database, CadPoint3D typed, CadPoint3D last)
		=> _active.Count == 0 ? null : Snap(database.CustomEntities(new StubSelection(host, database).At(typed, PickBox)), typed, last);

	/// <summary>
	/// The cursor near custom entities: each active mode of an entity's class gives points, the
	/// nearest to the pick wins, and that mode's glyph is placed there and drawn.
	/// </summary>
	private (string Tooltip, CadPoint3D Point)? Snap(IEnumerable<CadDbEntityBase> entities, CadPoint3D pick, CadPoint3D last)
	{
		(CustomOsnapModeInternal Mode, CadPoint3D Point, double Distance)? best = null;
		var modes = _modes.Select(m => m.Internal).Where(m => _active.Contains(m.Name)).ToList();
		foreach (var (entity, mode) in entities.SelectMany(e => modes.Select(m => (e, m))))
		{
			if (!host.CustomObjects.ClassOf(mode.EntityDescriptor).IsInstanceOfType(entity))
				continue;
			foreach (var point in mode.CustomOsnapInfoInternal.GetOsnapPoints(entity, new GsMarker(0), pick, last, CadMatrix3D.Identity))
			{
				var distance = Math.Sqrt(Math.Pow(point.X - pick.X, 2) + Math.Pow(point.Y - pick.Y, 2) + Math.Pow(point.Z - pick.Z, 2));
				if (best == null || distance < best.Value.Distance)
					best = (mode, point, distance);
			}
		}
		if (best is not { } snap)
			return null;
		snap.Mode.GlyphInternal.SetLocation(snap.Point);
		snap.Mode.GlyphInternal.SubViewportDraw(new StubDrawing());
		return (snap.Mode.Tooltip, snap.Point);
	}
}
