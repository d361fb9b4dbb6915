// The example add-in's right-click menu and osnap mode for its Tag entity.
using Galmeria.CadInterop;
using Galmeria.CadInterop.CustomOsnapMode;
using Galmeria.CadInterop.EditorContextMenu;
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.Objects.Primitives;

namespace ExampleAddIn;

/// <summary>
/// MENU over Tags shows "Count"; the osnap mode TAGPOS, on from the start, snaps a typed point near
/// a Tag to its position.
/// </summary>
internal sealed class TagUi : IEditorUIContextMenu, ICustomOsnapMode, ICustomOsnapInfo, IGlyph
{
	/// <summary>
	/// Ids from the most recent menu request, read later by OnCommand; empty until the first
	/// right-click, so a command before that reports 0.
	/// </summary>
	private ObjectId[] _clicked = [];

	/// <summary>
	/// One instance serves as both menu and osnap mode, so both share _clicked.
	/// </summary>
	internal static void Register(CadEnvironment cadEnvironment, CadObjectDescriptor tag)
	{
		var ui = new TagUi();
		cadEnvironment.EditorUIContextMenuManager.AddMenu(tag, ui);
		cadEnvironment.CustomOsnapManager.AddCustomOsnapMode(tag, ui);
		// Activated by the same Name under which the mode was just added.
		cadEnvironment.CustomOsnapActivator.ActivateOsnapMode(ui.Name);
	}

	public IContextMenu GetContextMenu(CadEnvironment cadEnvironment, ObjectId[] objIds)
	{
		// Each menu request replaces the previous ids.
		_clicked = objIds;
		var menu = cadEnvironment.ContextMenuFactory.Create();
		menu.AppendMenuItem(1, "Count");
		return menu;
	}

	public IContextMenu GetContextMenu(CadEnvironment cadEnvironment, ObjectId[] objIds, FullSubentityPath[][] fullSubentPaths)
		=> GetContextMenu(cadEnvironment, objIds);

	/// <summary>
	/// cmdIndex is not checked, since "Count" is the only item.
	/// </summary>
	public void OnCommand(CadEnvironment cadEnvironment, uint cmdIndex) => Console.WriteLine($"{_clicked.Length} tag(s) right-clicked");

	public string Name => "TAGPOS";
	public string Tooltip => "Tag position";
	public ICustomOsnapInfo CustomOsnapInfo => this;
	public IGlyph Glyph => this;

	/// <summary>
	/// The cast throws InvalidCastException if the host passes a non-Tag entity. Every call gives
	/// the one Tag position, whatever the pick point.
	/// </summary>
	public CadPoint3D[] GetOsnapPoints(CadEnvironment cadEnvironment, CadDbEntityBase pickedObject, GsMarker gsSelectionMark, CadPoint3D pickPoint, CadPoint3D lastPoint, CadMatrix3D viewXform)
		=> [((Tag)pickedObject).Position];

	public void SetLocation(CadEnvironment cadEnvironment, CadPoint3D point) => Console.WriteLine($"Glyph at {point.X},{point.Y},{point.Z}");
	/// <summary>
	/// The glyph draws nothing.
	/// </summary>
	public void SubViewportDraw(CadEnvironment cadEnvironment, IGiViewportDraw viewportDraw) { }
}
