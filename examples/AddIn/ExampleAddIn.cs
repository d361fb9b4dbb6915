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

	public void CommandWillStart(CadEnvironment cadEnvironment, string interName) => Console.WriteLine($"Command {interName} starts");
	public void CommandEnded(CadEnvironment cadEnvironment, string interName) => Console.WriteLine($"Command {interName} ended");
	public void CommandCanceled(CadEnvironment cadEnvironment, string interName) { }
	public void CommandFailed(CadEnvironment cadEnvironment, string interName) { }
	public void EndDwgOpen(CadEnvironment cadEnvironment, string filename, CadDatabaseCookie database) { }
	public void DatabaseToBeDestroyed(CadEnvironment cadEnvironment, CadDatabaseCookie database) { }
	public void DatabaseConstructed(CadEnvironment cadEnvironment, CadDatabaseCookie database) { }
	public void SaveComplete(CadEnvironment cadEnvironment, CadDatabaseCookie database, string actualName, bool isAutoSave) { }
	public void BeginQuit(CadEnvironment cadEnvironment) => Console.WriteLine("Quitting");
	public void InitialDwgFileOpenComplete(CadEnvironment cadEnvironment, CadDatabaseCookie database) { }
	public void BeginSave(CadEnvironment cadEnvironment, CadDatabaseCookie database, string intendedName, bool isAutoSave) { }
	public void BeginDeepClone(CadEnvironment cadEnvironment, CadDatabaseCookie databaseTo, DbIdMappingCookie idMapping) { }
	public void AbortDeepClone(CadEnvironment cadEnvironment, DbIdMappingCookie idMapping) { }
	public void EndDeepClone(CadEnvironment cadEnvironment, DbIdMappingCookie idMapping) { }
}
