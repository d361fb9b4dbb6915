// A small add-in for the example host: it says when it starts and stops, prints each command and
// each Tag read from a drawing.
using Galmeria.CadInterop;
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.ApplicationReactors;
using Galmeria.CadInterop.Reactors.ObjectReactors;

namespace ExampleAddIn;

/// <summary>
/// Gate.Start creates this class because it is public, not abstract, has a parameterless
/// constructor and has a public void method whose only parameter is InitParameters. At dispose,
/// Gate finds Uninit the same way, by signature rather than by name.
/// </summary>
public sealed class ExampleAddIn : IEditorReactor, IDbObjectDeserializationReactor
{
	/// <summary>
	/// One ExampleReactors instance lives as long as the add-in, so the instance registered in Init
	/// is the same one that Unregister removes in Uninit.
	/// </summary>
	private readonly ExampleReactors _reactors = new();

	public void Init(InitParameters parameters)
	{
		parameters.CadEnvironment.EditorReactorRegistrator.Registrate(this);
		// The value AddCadDbEntityInheritor returns for Tag goes straight to TagUi.Register, so
		// Tag is registered with the host before any reactor added below can see one.
		TagUi.Register(parameters.CadEnvironment, parameters.CadEnvironment.CadDbObjectInheritorRegister.AddCadDbEntityInheritor(typeof(Tag)));
		parameters.CadEnvironment.DbObjectDeserializationReactorManager.AddDeserializationReactor(this);
		// Register adds ExampleReactors as a second deserialization reactor, so an entity read
		// from a drawing reaches both ObjectDeserialized methods: this class prints it, and
		// ExampleReactors watches it if it is a Tag.
		_reactors.Register(parameters.CadEnvironment);
		Console.WriteLine($"Init: {parameters.CadEnvironment.DocManager.DocumentCount()} document(s) open");
	}

	public void Uninit(UninitParameters parameters)
	{
		// Uninit undoes both deserialization registrations made in Init: this class's here and
		// ExampleReactors' through Unregister.
		parameters.CadEnvironment.DbObjectDeserializationReactorManager.RemoveDeserializationReactor(this);
		_reactors.Unregister(parameters.CadEnvironment);
		Console.WriteLine("Uninit");
	}

	/// <summary>
	/// PICK asks for a point, SEL for a selection that becomes the pickfirst selection, TAG puts a Tag
	/// in a drawing file; every command is printed.
	/// </summary>
	public void CommandWillStart(CadEnvironment cadEnvironment, string interName)
	{
		// Every command is printed before any command-specific handling, including commands this
		// class does not know.
		Console.WriteLine($"Command {interName} starts");
		var document = cadEnvironment.DocManager.ActiveDocument();
		// If the point prompt fails, nothing is printed. When the input data holds an object snap
		// point, the line ends in " (snapped)", and the snapped point itself is discarded.
		if (interName == "PICK" && cadEnvironment.InputManager.TryGetPoint(document, "Point: ", out var point, out var data))
			Console.WriteLine($"Point {point.X},{point.Y},{point.Z}{(data.TryGetOsnappedPointIfSnaped(out _) ? " (snapped)" : "")}");
		// On a failed or cancelled selection the current selection set stays as it was; otherwise
		// the ids are copied into a list for the new SelectionSet.
		if (interName == "SEL" && document.SelectionSetManager.SelectManyTopLevelEntities("Select objects: ", true, out var ids))
		{
			document.SelectionSetManager.SetSelectionSet(new SelectionSet(ids.ToList()));
			Console.WriteLine($"{ids.Count} object(s) selected");
		}
		if (interName == "TAG")
			AddTag(cadEnvironment, document);
		// Every command name also goes to ExampleReactors, whose switch acts on LTSCALE and
		// ACTIVATION and ignores the rest.
		_reactors.Command(cadEnvironment, interName);
	}

	/// <summary>Opens or creates the drawing file, appends a Tag to its model space and writes the file.</summary>
	private static void AddTag(CadEnvironment cadEnvironment, CadDocumentCookie document)
	{
		// The prompts run in the order path, point, then text; any failure returns before a
		// database is opened, so nothing is created or written.
		Console.Write("Drawing file: ");
		if (!cadEnvironment.InputManager.TryGetText(out var path)
			|| !cadEnvironment.InputManager.TryGetPoint(document, "Point: ", out var point, out _))
			return;
		Console.Write("Text: ");
		if (!cadEnvironment.InputManager.TryGetText(out var text)
			|| !cadEnvironment.CadDatabaseProvider.TryProvide(cadEnvironment.DocManager.OpenOrCreateDatabase(path), out var database))
			return;
		// Position and Text are set on the appended Tag inside the using block, and the entry is
		// disposed before the file is written below.
		using (var entry = database.NewEntry<Tag>().CreateEntity())
		{
			var tag = entry.Append();
			(tag.Position, tag.Text) = (point, text);
			Console.WriteLine($"{tag} added");
		}
		// The whole database is written to the path the user typed, which is a new file when
		// OpenOrCreateDatabase had to create it.
		cadEnvironment.DocManager.WriteDatabase(database, path);
	}

	/// <summary>
	/// Entities reach the first overload and other database objects the second; both only print.
	/// </summary>
	public void ObjectDeserialized(CadEnvironment cadEnvironment, CadDbEntityBase cadDbEntityBase) => Console.WriteLine($"Read {cadDbEntityBase}");
	public void ObjectDeserialized(CadEnvironment cadEnvironment, CadDbObjectBase cadDbObjectBase) => Console.WriteLine($"Read {cadDbObjectBase}");

	public void CommandEnded(CadEnvironment cadEnvironment, string interName) => Console.WriteLine($"Command {interName} ended");
	public void CommandCanceled(CadEnvironment cadEnvironment, string interName) => Console.WriteLine($"Command {interName} cancelled");
	public void CommandFailed(CadEnvironment cadEnvironment, string interName) { }
	/// <summary>
	/// Each opened drawing gets ExampleReactors as its database reactor, which prints header
	/// variable changes and the drawing's goodbye.
	/// </summary>
	public void EndDwgOpen(CadEnvironment cadEnvironment, string filename, CadDatabaseCookie database) => _reactors.Watch(cadEnvironment, database);
	public void DatabaseToBeDestroyed(CadEnvironment cadEnvironment, CadDatabaseCookie database) { }
	public void DatabaseConstructed(CadEnvironment cadEnvironment, CadDatabaseCookie database) => Console.WriteLine("Database constructed");
	public void SaveComplete(CadEnvironment cadEnvironment, CadDatabaseCookie database, string actualName, bool isAutoSave) => Console.WriteLine($"Saved {actualName}");
	public void BeginQuit(CadEnvironment cadEnvironment) => Console.WriteLine("Quitting");
	public void InitialDwgFileOpenComplete(CadEnvironment cadEnvironment, CadDatabaseCookie database) { }
	public void BeginSave(CadEnvironment cadEnvironment, CadDatabaseCookie database, string intendedName, bool isAutoSave) { }
	public void BeginDeepClone(CadEnvironment cadEnvironment, CadDatabaseCookie databaseTo, DbIdMappingCookie idMapping) { }
	public void AbortDeepClone(CadEnvironment cadEnvironment, DbIdMappingCookie idMapping) { }
	public void EndDeepClone(CadEnvironment cadEnvironment, DbIdMappingCookie idMapping) { }
}
