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
		host.Gate.DatabaseProvider.AddDatabase(database);
		host.Gate.EditorReactor.DatabaseConstructed(database);
		return database;
	}

	internal void Activate(StubDocument document)
	{
		if (document == Active)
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
		host.Gate.DatabaseProvider.RemoveDatabase(document.Database.Id);
		host.Gate.DocManagerReactor.DocumentDestroyed(document.FileName);
		if (Active == document)
		{
			Active = null;
			if (_documents.Count > 0)
				Activate(_documents[^1]);
		}
	}

	ICadDocument IDocManager.Document(ICadDatabase database) => _documents.FirstOrDefault(d => d.Database == database);
	IReadOnlyList<ICadDocument> IDocManager.GetDocuments() => _documents.ToList();
	int IDocManager.DocumentCount() => _documents.Count;
	ICadDocument IDocManager.ActiveDocument() => Active;
	bool IDocManager.IsApplicationContext() => host.ActiveCommand == null;
	void IDocManager.ExecuteInApplicationContext(ApplicationContextDelegate applicationContextDelegate) => throw new NotSupportedException();
	void IDocManager.SendStringToExecute(string @string, bool activate, bool wrapUpInactiveDoc, bool echoString, bool setFocus) => throw new NotSupportedException();
	void IDocManager.DisableDocumentActivation() => throw new NotSupportedException();
	void IDocManager.EnableDocumentActivation() => throw new NotSupportedException();
	bool IDocManager.IsDocumentActivationEnabled() => throw new NotSupportedException();
	ICadDocument IDocManager.AppContextNewDocument(string templateName) => throw new NotSupportedException();
	bool IDocManager.TryAppContextOpenDocument(string drawingName, out ICadDocument document) => throw new NotSupportedException();
	void IDocManager.AppContextOpenDocument(IDocOpenParams parameters) => throw new NotSupportedException();
	bool IDocManager.TryOpenDatabase(string filePath, out ICadDatabase database) => throw new NotSupportedException();
	void IDocManager.DeleteDatabase(ICadDatabase database) => throw new NotSupportedException();
	bool IDocManager.TryNewDocument() => throw new NotSupportedException();
	bool IDocManager.TryNewDocument(string filePath, string templateName) => throw new NotSupportedException();
	void IDocManager.OpenDocument() => throw new NotSupportedException();
	void IDocManager.ZoomTo(ICadDocument document, DbExtents dbExtents, double scale) => throw new NotSupportedException();
	CadDatabaseId IDocManager.OpenOrCreateDatabase(string path) => throw new NotSupportedException();
	void IDocManager.WriteDatabase(ICadDatabase database, string path) => throw new NotSupportedException();

	ICurrentDocumentCookie ICurrentDocumentSwitcher.WorkWith(ICadDocument document) => throw new NotSupportedException();
}
