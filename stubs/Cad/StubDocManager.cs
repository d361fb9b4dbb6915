// Stand-in CAD host: the host's documents. Not a CAD system.
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Services;

namespace Galmeria.Cad.Stub;

/// <summary>
/// The open documents, each with one database, and the active one. Creating, activating and
/// closing a document raise the document manager's events.
/// </summary>
internal sealed class StubDocManager(StubCadHost host) : IDocManager, ICurrentDocumentSwitcher
{
	private readonly List<StubDocument> _documents = [];
	private readonly List<StubDatabase> _databases = [];
	private bool _activationEnabled = true;
	private int _created;

	internal StubDocument Active { get; private set; }
	internal StubReactorController LastLockController { get; set; }

	internal StubDocument NewDocument(StubDatabase database = null, string fileName = null)
	{
		database ??= NewDatabase();
		var document = new StubDocument(host, database, fileName ?? $"Drawing{++_created}.dwg");
		_documents.Add(document);
		host.Gate.DocManagerReactor.DocumentCreated(document);
		Activate(document);
		return document;
	}

	internal StubDatabase NewDatabase()
	{
		var database = new StubDatabase(host);
		_databases.Add(database);
		host.Gate.DatabaseProvider.AddDatabase(database);
		host.Gate.EditorReactor.DatabaseConstructed(database);
		return database;
	}

	internal void Activate(StubDocument document)
	{
		if (document == Active || !_activationEnabled && Active != null)
			return;
		host.Gate.DocManagerReactor.DocumentToBeActivated(document);
		if (Active != null)
			host.Gate.DocManagerReactor.DocumentToBeDeactivated(Active);
		Active = document;
		host.Gate.DocManagerReactor.DocumentActivated(document);
	}

	internal void CloseDocument(StubDocument document)
	{
		if (document == null || !_documents.Contains(document))
			return;
		host.Gate.DocManagerReactor.DocumentToBeDestroyed(document);
		_documents.Remove(document);
		host.Gate.EditorReactor.DatabaseToBeDestroyed(document.Database);
		host.ObjectReactors.DatabaseGoodbye(document.Database);
		host.Gate.DatabaseProvider.RemoveDatabase(document.Database.Id);
		_databases.Remove(document.Database);
		host.Gate.DocManagerReactor.DocumentDestroyed(document.FileName);
		if (Active == document)
		{
			Active = null;
			if (_documents.Count > 0)
				Activate(_documents[^1]);
		}
	}

	/// <summary>An object of any database of the host, by its id.</summary>
	internal StubDbObject FindObject(ObjectId id) => _databases.Select(d => d.Find(id)).FirstOrDefault(o => o != null);

	/// <summary>A new database of the host read from a drawing file.</summary>
	internal StubDatabase ReadDatabase(string path)
	{
		var database = NewDatabase();
		database.Read(path);
		database.FileName = path;
		return database;
	}

	private StubDatabase FromTemplate(string templateName) => File.Exists(templateName) ? ReadDatabase(templateName) : NewDatabase();

	internal void DeleteDatabase(StubDatabase database)
	{
		if (!_databases.Remove(database))
			return;
		host.Gate.EditorReactor.DatabaseToBeDestroyed(database);
		host.ObjectReactors.DatabaseGoodbye(database);
		host.Gate.DatabaseProvider.RemoveDatabase(database.Id);
	}

	/// <summary>
	/// The host command OPEN file: a new document with the drawing read from the file; a file that
	/// does not exist or is no drawing is refused with a message, and no document is made.
	/// </summary>
	internal StubDocument OpenFile(string path)
	{
		if (!IsDrawing(path))
			return null;
		var database = ReadDatabase(path);
		host.Gate.EditorReactor.EndDwgOpen(path, database);
		var document = NewDocument(database, path);
		host.Gate.EditorReactor.InitialDwgFileOpenComplete(database);
		return document;
	}

	private bool IsDrawing(string path)
	{
		var refusal = !File.Exists(path) ? $"Can't find {path}." : !StubDatabase.IsDrawingFile(path) ? $"{path} is not a drawing file." : null;
		if (refusal != null)
			host.Output.WriteLine(refusal);
		return refusal == null;
	}

	/// <summary>The host command SAVE file: the active document's drawing written to the file.</summary>
	internal void SaveActive(string path)
	{
		host.Gate.EditorReactor.BeginSave(Active.Database, path, false);
		((ICadDatabase)Active.Database).SaveAs(path);
		Active.FileName = path;
		host.Gate.EditorReactor.SaveComplete(Active.Database, path, false);
	}

	/// <summary>The document that is current for the cookie's scope; the previous one again at its end.</summary>
	private sealed class CurrentDocumentCookie : ICurrentDocumentCookie
	{
		private readonly StubDocManager _manager;
		private readonly StubDocument _previous;

		internal CurrentDocumentCookie(StubDocManager manager, StubDocument document)
		{
			_manager = manager;
			_previous = manager.Active;
			manager.Active = document;
		}

		public void Dispose()
		{
			if (_manager._documents.Contains(_previous))
				_manager.Active = _previous;
		}
	}

	ICadDocument IDocManager.Document(ICadDatabase database) => _documents.FirstOrDefault(d => d.Database == database);
	IReadOnlyList<ICadDocument> IDocManager.GetDocuments() => _documents.ToList();
	int IDocManager.DocumentCount() => _documents.Count;
	ICadDocument IDocManager.ActiveDocument() => Active;
	bool IDocManager.IsApplicationContext() => host.ActiveCommand == null;
	void IDocManager.ExecuteInApplicationContext(ApplicationContextDelegate applicationContextDelegate)
	{
		using var current = Active == null ? null : new CadDocumentCookie(Active, false);
		applicationContextDelegate(new ApplicationState(current));
	}
	void IDocManager.SendStringToExecute(string @string, bool activate, bool wrapUpInactiveDoc, bool echoString, bool setFocus)
		=> ((ICadCommandLineManagerInternal)host).TrySendStringToExecute(@string, activate, wrapUpInactiveDoc, echoString);
	void IDocManager.DisableDocumentActivation() => SetActivation(false);
	void IDocManager.EnableDocumentActivation() => SetActivation(true);
	private void SetActivation(bool enabled)
	{
		if (_activationEnabled == enabled)
			return;
		_activationEnabled = enabled;
		host.Gate.DocManagerReactor.DocumentActivationModified(enabled);
	}
	bool IDocManager.IsDocumentActivationEnabled() => _activationEnabled;
	ICadDocument IDocManager.AppContextNewDocument(string templateName) => NewDocument(FromTemplate(templateName));
	bool IDocManager.TryAppContextOpenDocument(string drawingName, out ICadDocument document)
	{
		document = File.Exists(drawingName) ? OpenFile(drawingName) : null;
		return document != null;
	}
	/// <summary>The parameters hold nothing the stand-in can read: it asks for the file as OpenDocument does.</summary>
	void IDocManager.AppContextOpenDocument(IDocOpenParams parameters) => ((IDocManager)this).OpenDocument();
	bool IDocManager.TryOpenDatabase(string filePath, out ICadDatabase database)
	{
		database = IsDrawing(filePath) ? ReadDatabase(filePath) : null;
		return database != null;
	}
	void IDocManager.DeleteDatabase(ICadDatabase database) => DeleteDatabase((StubDatabase)database);
	bool IDocManager.TryNewDocument() => NewDocument() != null;
	bool IDocManager.TryNewDocument(string filePath, string templateName) => NewDocument(FromTemplate(templateName), filePath) != null;
	/// <summary>The host's open-file dialog: the file name is read from the command line and opened as OPEN does.</summary>
	void IDocManager.OpenDocument()
	{
		host.Output.WriteLine("File to open:");
		if (host.ReadLine()?.Trim() is { Length: > 0 } path)
			OpenFile(path);
	}
	void IDocManager.ZoomTo(ICadDocument document, DbExtents dbExtents, double scale) => ((StubDocument)document).Reactors.ZoomTo(dbExtents, scale);
	CadDatabaseId IDocManager.OpenOrCreateDatabase(string path)
	{
		if (File.Exists(path))
			return ReadDatabase(path).Id;
		var database = NewDatabase();
		((ICadDatabase)database).SaveAs(path);
		return database.Id;
	}
	void IDocManager.WriteDatabase(ICadDatabase database, string path) => ((StubDatabase)database).Write(path);

	ICurrentDocumentCookie ICurrentDocumentSwitcher.WorkWith(ICadDocument document) => new CurrentDocumentCookie(this, (StubDocument)document);
}
