/*
 * Internal document-manager contract spanning enumeration and the active document,
 * application-context execution, command strings, activation toggling, creating and opening
 * documents or databases, zooming, and writing a database to a path. Every query is flagged
 * must-use-return-value.
 */
using System.Collections.Generic;
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Services;

/// <summary>
/// Marks every member as used implicitly, so unused-code analysis leaves them alone.
/// </summary>
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDocManagerInternal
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

    void ExecuteInApplicationContext([NotNull] ApplicationContextDelegate applicationContextDelegate);

    /// <summary>
    /// The optional flags default to activating and echoing the string, without wrapping up an
    /// inactive document or moving focus. A caller passing only the string gets exactly that
    /// behaviour.
    /// </summary>
    void SendStringToExecute(
        [NotNull]
        string @string,
        bool activate = true,
        bool wrapUpInactiveDoc = false,
        bool echoString = true,
        bool setFocus = false);

    /// <summary>
    /// Activation is switched by a Disable/Enable pair and can be queried with
    /// IsDocumentActivationEnabled. Turning it back on after disabling it is left to the caller.
    /// </summary>
    void DisableDocumentActivation();

    void EnableDocumentActivation();

    [MustUseReturnValue]
    bool IsDocumentActivationEnabled();


    [MustUseReturnValue]
    [NotNull]
    ICadDocument AppContextNewDocument(
        [NotNull]
        string templateName);

    /// <summary>
    /// Unlike TryOpenDatabase, the false case makes no promise that the out document is null.
    /// </summary>
    [MustUseReturnValue]
    [ContractAnnotation("=> true, document : notnull; => false")]
    bool TryAppContextOpenDocument(
        [NotNull]
        string drawingName,
        out ICadDocument? document);

    void AppContextOpenDocument(
        [NotNull]
        IDocOpenParams parameters);

    [MustUseReturnValue]
    [ContractAnnotation("=> true, database : notnull; => false, database : null")]
    bool TryOpenDatabase(
        [NotNull]
        string filePath,
        out ICadDatabase? database);

    void DeleteDatabase(
        [NotNull]
        ICadDatabase database);

    bool TryNewDocument();

    bool TryNewDocument(
        [NotNull]
        string filePath,
        [NotNull]
        string templateName);

    void OpenDocument();

    void ZoomTo(
        [NotNull]
        ICadDocument document,
        [NotNull]
        DbExtents dbExtents,
        double scale);

    [NotNull]
    CadDatabaseId OpenOrCreateDatabase(
        [NotNull]
        string path);

    void WriteDatabase(
        [NotNull]
        ICadDatabase database,
        [NotNull]
        string path);
}
