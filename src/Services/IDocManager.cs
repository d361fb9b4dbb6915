/*
 * Internal document and database contract: it queries documents, runs delegates in application
 * context, sends command strings, toggles document activation, creates, opens and writes documents
 * or databases, and zooms a document. JetBrains annotations carry the null rules: Document and
 * ActiveDocument can return null, while GetDocuments returns a non-null list of non-null items.
 */
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;
using System.Collections.Generic;

#nullable enable
namespace Galmeria.CadInterop.Services
{
  [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
  internal interface IDocManager
  {
    [MustUseReturnValue]
    [CanBeNull]
    ICadDocument Document([NotNull] ICadDatabase database);

    [MustUseReturnValue]
    [NotNull]
    [ItemNotNull]
    IReadOnlyList<ICadDocument> GetDocuments();

    [MustUseReturnValue]
    int DocumentCount();

    [MustUseReturnValue]
    [CanBeNull]
    ICadDocument ActiveDocument();

    [MustUseReturnValue]
    bool IsApplicationContext();

    void ExecuteInApplicationContext(
      [NotNull] ApplicationContextDelegate applicationContextDelegate);

    /// <summary>
    /// Unlike the command-line services, this send returns nothing, so there is no success result,
    /// and it adds a setFocus flag that defaults to false.
    /// </summary>
    void SendStringToExecute(
      [NotNull] string @string,
      bool activate = true,
      bool wrapUpInactiveDoc = false,
      bool echoString = true,
      bool setFocus = false);

    void DisableDocumentActivation();

    void EnableDocumentActivation();

    [MustUseReturnValue]
    bool IsDocumentActivationEnabled();

    [MustUseReturnValue]
    [NotNull]
    ICadDocument AppContextNewDocument([NotNull] string templateName);

    /// <summary>
    /// On true the out document is non-null; the annotation makes no promise about it on false.
    /// </summary>
    [MustUseReturnValue]
    [ContractAnnotation("=> true, document : notnull; => false")]
    bool TryAppContextOpenDocument([NotNull] string drawingName, out ICadDocument document);

    void AppContextOpenDocument([NotNull] IDocOpenParams parameters);

    /// <summary>
    /// This annotation goes further than the one above: it also promises a null database on false.
    /// </summary>
    [MustUseReturnValue]
    [ContractAnnotation("=> true, database : notnull; => false, database : null")]
    bool TryOpenDatabase([NotNull] string filePath, out ICadDatabase database);

    void DeleteDatabase([NotNull] ICadDatabase database);

    /// <summary>
    /// There are two TryNewDocument overloads: this one takes no arguments, and the next takes a
    /// file path and a template name.
    /// </summary>
    bool TryNewDocument();

    bool TryNewDocument([NotNull] string filePath, [NotNull] string templateName);

    void OpenDocument();

    void ZoomTo(
      [NotNull] ICadDocument document,
      [NotNull] DbExtents dbExtents,
      double scale);

    /// <summary>
    /// Returns a non-null CadDatabaseId rather than the database object itself.
    /// </summary>
    [NotNull]
    CadDatabaseId OpenOrCreateDatabase([NotNull] string path);

    void WriteDatabase([NotNull] ICadDatabase database, [NotNull] string path);
  }
}
