// Stand-in CAD host: the few commands of the host that do work of their own. Not a CAD system.
using System.Globalization;
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Services;

namespace Galmeria.Cad.Stub;

/// <summary>
/// The bodies of the host's own commands: ID asks for a point and shows its coordinates, VPORTS n
/// splits the window into n views, REGEN redraws the custom entities, MOVE and COPY move or copy
/// the objects asked for, MENU right-clicks custom entities. Any other command word has no body of
/// the host's.
/// </summary>
internal static class StubHostCommands
{
	internal static void Run(StubCadHost host, StubDocument document, string command, string argument)
	{
		if (document == null)
			return;
		switch (command)
		{
			case "ID":
				using (var cookie = new CadDocumentCookie(document, true))
				{
					IInputManager input = new StubInput(host);
					if (input.TryGetPoint(cookie, "Specify point:", true, out var point, out _))
						host.Output.WriteLine(FormattableString.Invariant($"X = {point.X} Y = {point.Y} Z = {point.Z}"));
				}
				break;
			case "REGEN":
				Regen(host, document);
				break;
			case "MOVE" or "COPY":
				MoveOrCopy(host, document, command == "COPY");
				break;
			case "MENU":
				Menu(host, document);
				break;
			case "VPORTS":
				if (int.TryParse(argument, NumberStyles.Integer, CultureInfo.InvariantCulture, out var count) && count > 0)
					document.Reactors.SetViewCount(count);
				else
					host.Output.WriteLine("VPORTS: give the number of views.");
				break;
		}
	}

	/// <summary>
	/// Redraws the custom entities of the model space: each is asked whether the view wants a
	/// regen, then regenerated; one in the pickfirst selection draws its grips too.
	/// </summary>
	private static void Regen(StubCadHost host, StubDocument document)
	{
		var database = document.Database;
		var selected = StubDocumentReactors.Ids(document.Reactors.Selection).ToHashSet();
		foreach (var entity in database.CustomEntities(database.OwnedBy(database.ModelSpaceId).Select(o => o.Id)).ToList())
		{
			var wanted = host.CustomObjects.WantRegen(entity, document.Reactors.View);
			var drawing = host.CustomObjects.Regen(entity, document.Reactors.View, selected.Contains(entity.ObjectId));
			host.Output.WriteLine($"{entity}: {(wanted ? "regen wanted, " : "")}{drawing}");
		}
	}

	/// <summary>
	/// Asks for objects, a base point and a second point; COPY deep-clones the objects in the model
	/// space first. Each entity (or copy) is moved by the displacement, open for write.
	/// </summary>
	private static void MoveOrCopy(StubCadHost host, StubDocument document, bool copy)
	{
		var database = document.Database;
		IInputManager input = new StubInput(host);
		using var cookie = new CadDocumentCookie(document, true);
		if (!new StubSelection(host, database).SelectMany("Select objects:", false, out var selection)
			|| !input.TryGetPoint(cookie, "Specify base point:", true, out var from, out _)
			|| !input.TryGetPoint(cookie, from, "Specify second point:", true, out var to, out _))
			return;
		var ids = StubDocumentReactors.Ids(selection).ToList();
		if (copy)
		{
			((ICadDatabase)database).DeepCloneObjects(ids, database.ModelSpaceId, database, false, false);
			ids = ids.Select(id => database.LastClone.Pairs[id]).ToList();
		}
		var displacement = new CadMatrix3D([1, 0, 0, to.X - from.X, 0, 1, 0, to.Y - from.Y, 0, 0, 1, to.Z - from.Z, 0, 0, 0, 1]);
		foreach (var entity in ids.Select(database.Find))
		{
			// A custom entity is opened and closed by TransformBy, through its controller.
			if (entity is StubCustom { Instance: CadDbEntityBase custom })
				host.CustomObjects.TransformBy(custom, displacement);
			else
			{
				entity.Open(OpenMode.ForWrite);
				foreach (var (name, value) in entity.Fields.ToList())
					entity.Fields[name] = StubDatabase.Transform(value, displacement);
				entity.CloseOnce();
			}
		}
		host.Output.WriteLine($"{ids.Count} object(s) {(copy ? "copied" : "moved")}");
	}

	/// <summary>
	/// A right click over the pickfirst selection, or the objects asked for when it is empty: the
	/// menus of the custom entities' classes are shown, and the item whose label is typed runs.
	/// </summary>
	private static void Menu(StubCadHost host, StubDocument document)
	{
		var ids = StubDocumentReactors.Ids(document.Reactors.Selection).ToList();
		if (ids.Count == 0 && new StubSelection(host, document.Database).SelectMany("Select objects:", false, out var selection))
			ids = StubDocumentReactors.Ids(selection).ToList();
		var menus = host.ContextMenus.RightClick(document.Database.CustomEntities(ids).ToList());
		if (menus.Count == 0)
		{
			host.Output.WriteLine("No menu.");
			return;
		}
		foreach (var menu in menus)
			menu.Print(host.Output);
		host.Output.WriteLine("Choose an item:");
		var label = host.ReadLine()?.Trim();
		if (label == null || !StubContextMenus.Choose(menus, label))
			host.Output.WriteLine("No such item.");
	}
}
