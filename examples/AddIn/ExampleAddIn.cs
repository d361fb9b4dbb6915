// A small add-in for the example host: it says when it starts and stops and prints each command.
using Galmeria.CadInterop;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.ApplicationReactors;

namespace ExampleAddIn;

public sealed class ExampleAddIn : IEditorReactor
{
	public void Init(InitParameters parameters)
	{
		parameters.CadEnvironment.EditorReactorRegistrator.Registrate(this);
		Console.WriteLine($"Init: {parameters.CadEnvironment.DocManager.DocumentCount()} document(s) open");
	}

	public void Uninit(UninitParameters parameters) => Console.WriteLine("Uninit");

	/// <summary>PICK asks for a point, SEL for a selection; every command is printed.</summary>
	public void CommandWillStart(CadEnvironment cadEnvironment, string interName)
	{
		Console.WriteLine($"Command {interName} starts");
		var document = cadEnvironment.DocManager.ActiveDocument();
		if (interName == "PICK" && cadEnvironment.InputManager.TryGetPoint(document, "Point: ", out var point, out _))
			Console.WriteLine($"Point {point.X},{point.Y},{point.Z}");
		if (interName == "SEL" && document.SelectionSetManager.SelectManyTopLevelEntities("Select objects: ", true, out var ids))
			Console.WriteLine($"{ids.Count} object(s) selected");
	}

	public void CommandEnded(CadEnvironment cadEnvironment, string interName) => Console.WriteLine($"Command {interName} ended");
	public void CommandCanceled(CadEnvironment cadEnvironment, string interName) => Console.WriteLine($"Command {interName} cancelled");
	public void CommandFailed(CadEnvironment cadEnvironment, string interName) { }
	public void EndDwgOpen(CadEnvironment cadEnvironment, string filename, CadDatabaseCookie database) { }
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
