using Galmeria.CadInterop.CadInteropPools;
using Galmeria.CadInterop.Objects.Primitives;

namespace Galmeria.CadInterop.Services;

/// <summary>
/// Short-lived handle over the document manager; wrappers it hands out are cached per instance and
/// disposed with it, so they must not be kept after Dispose.
/// </summary>
[PublicAPI]
public readonly ref struct DocManager {
  [NotNull]
  private readonly Dictionary<ICadDocument, CadDocumentCookie> _documentCookies;

  [NotNull]
  private readonly Dictionary<ICadDatabase, CadDatabaseCookie> _databaseCookies;

  [NotNull]
  private readonly IDocManager _docManager;

  /// <summary>
  /// Passed to every document wrapper and, negated, to SendStringToExecute, so the same handle
  /// behaves differently inside and outside the CAD context.
  /// </summary>
  private readonly bool _isCadContext;

  /// <exclude />
  internal DocManager([NotNull] IDocManager docManager, bool isCadContext) {
    Guard.ThrowIf.Argument.IsNull(docManager);
    _docManager = docManager;
    _isCadContext = isCadContext;
    // Both caches come from shared pools and go back in Dispose; using a copy of this struct after
    // Dispose touches a dictionary another handle may now own.
    _documentCookies = CadInteropDictionaryPool<ICadDocument, CadDocumentCookie>.Instance.Get();
    _databaseCookies = CadInteropDictionaryPool<ICadDatabase, CadDatabaseCookie>.Instance.Get();
  }

  [NotNull]
  private CadDatabaseCookie FromCache([NotNull] ICadDatabase database) {
    // One wrapper per database for the life of this handle, so repeated lookups return the same
    // instance and it is disposed once.
    if (_databaseCookies.TryGetValue(database, out CadDatabaseCookie databaseCookie) == false) {
      databaseCookie = new CadDatabaseCookie(database);
      _databaseCookies.Add(database, databaseCookie);
    }
    return databaseCookie;
  }

  [NotNull]
  private CadDocumentCookie FromCache([NotNull] ICadDocument document) {
    // The wrapper captures the context flag at creation, so a cached wrapper keeps the flag of the
    // handle that made it.
    if (_documentCookies.TryGetValue(document, out CadDocumentCookie documentCookie) == false) {
      documentCookie = new CadDocumentCookie(document, _isCadContext);
      _documentCookies.Add(document, documentCookie);
    }
    return documentCookie;
  }

  [MustUseReturnValue]
  [CanBeNull]
  public CadDocumentCookie Document(CadDatabaseCookie database) {
    Guard.ThrowIf.Argument.IsNull(database);
    // The manager may find no document for a database; null is passed through instead of creating
    // a wrapper.
    ICadDocument document = _docManager.Document(database.Database);
    return document is null ? null : FromCache(document);
  }

  /// <summary>
  /// Gets the list of all currently opened documents
  /// </summary>
  /// <returns/>
  [MustUseReturnValue]
  [NotNull]
  [ItemNotNull]
  public IReadOnlyList<CadDocumentCookie> GetDocuments() {
    // A new list is built per call, but its items are the cached wrappers, so two calls yield
    // distinct lists holding the same objects.
    IReadOnlyList<ICadDocument> documents = _docManager.GetDocuments();
    var result = new List<CadDocumentCookie>(documents.Count);
    foreach (ICadDocument document in documents) {
      result.Add(FromCache(document));
    }
    return result;
  }

  /// <summary>
  /// Gets the number of opened AutoCAD documents
  /// </summary>
  /// <returns/>
  [MustUseReturnValue]
  public int DocumentCount() => _docManager.DocumentCount();

  [MustUseReturnValue]
  [CanBeNull]
  public CadDocumentCookie ActiveDocument() {
    ICadDocument document = _docManager.ActiveDocument();
    return document is null ? null : FromCache(document);
  }

  /// <summary>
  /// Returns true if the current thread is the main AutoCAD application thread.
  /// </summary>
  /// <returns/>
  [MustUseReturnValue]
  public bool IsApplicationContext() => _docManager.IsApplicationContext();

  /// <summary>
  /// Executes the specified delegate within the AutoCAD application context,
  /// allowing code to be executed on the AutoCAD main thread when this method
  /// is invoked during an idle state.
  /// </summary>
  /// <param name="applicationContextDelegate"></param>
  public void ExecuteInApplicationContext([NotNull] ApplicationContextDelegate applicationContextDelegate) {
    try {
      _docManager.ExecuteInApplicationContext(applicationContextDelegate);
    }
    catch (Exception exception) {
      // The exception is swallowed only when the application-wide handler reports it handled;
      // otherwise it is rethrown with its original stack.
      if (CadApplication.OnUnhandledException(_docManager, exception) == false)
        throw;
    }
  }

  /// <summary>
  /// Sends the specified string to the document's command queue to be executed.
  /// </summary>
  /// <param name="string"></param>
  /// <param name="activate">allows automatic activation of inactive documents
  /// to append a string to the end of items in its command queue</param>
  /// <param name="wrapUpInactiveDoc">documents not currently active are
  /// activated, complete all outstanding work, and then deactivate</param>
  /// <param name="echoString">is whether the command string is echoed when run</param>
  public void SendStringToExecute([NotNull] string @string, bool activate = true, bool wrapUpInactiveDoc = false, bool echoString = true) {
    Guard.ThrowIf.Argument.IsNull(@string);
    // The last argument is true only outside the CAD context.
    _docManager.SendStringToExecute(@string, activate, wrapUpInactiveDoc, echoString, _isCadContext == false);
  }

  public void DisableDocumentActivation() => _docManager.DisableDocumentActivation();

  public void EnableDocumentActivation() => _docManager.EnableDocumentActivation();

  [MustUseReturnValue]
  public bool IsDocumentActivationEnabled() => _docManager.IsDocumentActivationEnabled();

  /// <summary>
  /// Creates a new document in the Application Context and makes this the current document
  /// </summary>
  /// <param name="templateName"/>
  /// <returns/>
  [MustUseReturnValue]
  [NotNull]
  public CadDocumentCookie AppContextNewDocument([NotNull] string templateName) {
    Guard.ThrowIf.Argument.IsNull(templateName);
    ICadDocument document = _docManager.AppContextNewDocument(templateName);
    // No null check here; the result is marked NotNull, so a null document from the manager would
    // surface inside FromCache.
    return FromCache(document);
  }

  /// <summary>
  /// Opens an AutoCAD drawing file in the Application Context
  /// </summary>
  /// <param name="drawingName"/>
  /// <param name="documentCookie"/>
  /// <returns/>
  [MustUseReturnValue]
  [ContractAnnotation("=> true, documentCookie : notnull; => false")]
  public bool TryAppContextOpenDocument([NotNull] string drawingName, out CadDocumentCookie documentCookie) {
    Guard.ThrowIf.Argument.IsNull(drawingName);
    if (_docManager.TryAppContextOpenDocument(drawingName, out ICadDocument document)) {
      documentCookie = FromCache(document);
      return true;
    }
    documentCookie = null;
    return false;
  }

  /// <summary>
  /// Opens an existing drawing in a new document in the Application Context
  /// </summary>
  /// <param name="parameters"/>
  public void AppContextOpenDocument([NotNull] IDocOpenParams parameters) {
    Guard.ThrowIf.Argument.IsNull(parameters);
    _docManager.AppContextOpenDocument(parameters);
  }

  [MustUseReturnValue]
  [ContractAnnotation("=> true, temporaryDatabase : notnull; => false, temporaryDatabase : null")]
  public bool TryReadDatabase([NotNull] string filePath, out TemporaryDatabase temporaryDatabase) {
    Guard.ThrowIf.Argument.IsNull(filePath);
    // The file is checked first so a missing path returns false without asking the manager to open
    // it.
    if (File.Exists(filePath) && _docManager.TryOpenDatabase(filePath, out ICadDatabase cadDatabase)) {
      // The temporary database shares the cached wrapper, so this handle's Dispose also disposes
      // that wrapper.
      temporaryDatabase = new TemporaryDatabase(FromCache(cadDatabase), _docManager);
      return true;
    }
    temporaryDatabase = null;
    return false;
  }

  /// <summary>
  /// Creates a new document in the document manager and makes this the current document
  /// </summary>
  /// <returns/>
  public bool TryNewDocument() => _docManager.TryNewDocument();

  /// <summary>
  /// Creates a new document in the document manager and makes this the current document
  /// </summary>
  /// <param name="filePath"/>
  /// <param name="templateName"/>
  /// <returns/>
  public bool TryNewDocument([NotNull] string filePath, [NotNull] string templateName) {
    Guard.ThrowIf.Argument.IsNull(filePath);
    Guard.ThrowIf.Argument.IsNull(templateName);
    return _docManager.TryNewDocument(filePath, templateName);
  }

  /// <summary>
  /// Opens a drawing in a new document.
  /// </summary>
  public void OpenDocument() => _docManager.OpenDocument();

  /// <summary>
  /// Zooms to the specified extents
  /// </summary>
  /// <param name="document"/>
  /// <param name="dbExtents"/>
  /// <param name="scale"/>
  public void ZoomTo([NotNull] CadDocumentCookie document, [NotNull] DbExtents dbExtents, double scale) {
    // Checked before the document, so with both null the exception names dbExtents.
    Guard.ThrowIf.Argument.IsNull(dbExtents);
    Guard.ThrowIf.Argument.IsNull(document);
    _docManager.ZoomTo(document.Document, dbExtents, scale);
  }

  /// <summary>
  /// Opens an AutoCAD drawing database. Creates a database if it does not exist.
  /// </summary>
  /// <param name="path"/>
  [MustUseReturnValue]
  [NotNull]
  public CadDatabaseId OpenOrCreateDatabase([NotNull] string path) {
    Guard.ThrowIf.Argument.IsNull(path);
    return _docManager.OpenOrCreateDatabase(path);
  }

  /// <summary>
  /// Writes database to the file system.
  /// Sets the specified name as the current filename for this drawing.
  /// </summary>
  /// <param name="database"/>
  /// <param name="path"/>
  public void WriteDatabase([NotNull] CadDatabaseCookie database, [NotNull] string path) {
    Guard.ThrowIf.Argument.IsNull(database);
    Guard.ThrowIf.Argument.IsNull(path);
    _docManager.WriteDatabase(database.Database, path);
  }

  /// <exclude />
  internal void Dispose() {
    // Documents are disposed and their dictionary returned before databases are touched.
    foreach (CadDocumentCookie documentCookie in _documentCookies.Values) {
      documentCookie.Dispose();
    }
    CadInteropDictionaryPool<ICadDocument, CadDocumentCookie>.Instance.Return(_documentCookies);
    foreach (CadDatabaseCookie databaseCookie in _databaseCookies.Values) {
      databaseCookie.Dispose();
    }
    CadInteropDictionaryPool<ICadDatabase, CadDatabaseCookie>.Instance.Return(_databaseCookies);
  }
}
