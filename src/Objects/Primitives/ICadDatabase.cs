/*
 * Internal read-write contract for a drawing database. It extends the read-only query surface with
 * members that create entries, write files and blocks, insert and clone objects across databases,
 * and change database-wide settings such as linetype scale, styles and thumbnail.
 */
using System.Collections.Generic;
using Galmeria.CadInterop.Objects.Primitives.Entries;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface ICadDatabase : ICadDatabaseReadOnly
{
    [MustUseReturnValue, NotNull]
    CadDbEntryBase<T> NewEntry<T>() where T : class, ICadDbObject;
    [MustUseReturnValue]
    double GetLtScale();
    void SetLtScale(double value);
    [NotNull]
    ObjectId[] Purge();
    void SaveAs([NotNull] string fileName);
    int CountHardReferences([NotNull] ObjectId[] ids);
    [NotNull]
    string ClassDxfName([NotNull] CadObjectDescriptor @class);
    void CloseInput(bool bCloseFile = false);
    /// <summary>
    /// Each Wblock overload returns a database: from chosen objects relative to a base point, from
    /// a single block, or with no arguments.
    /// </summary>
    [NotNull]
    ICadDatabase Wblock([NotNull] ObjectId[] outObjIds, CadPoint3D basePoint);
    [NotNull]
    ICadDatabase Wblock(ObjectId blockId);
    [NotNull]
    ICadDatabase Wblock();
    /// <summary>
    /// All three Insert overloads take a source database pDb, and preserveSourceDatabase defaults
    /// to true. Only the name-based overloads return an ObjectId.
    /// </summary>
    ObjectId Insert([NotNull] string pBlockName,
        [NotNull] ICadDatabase pDb,
        bool preserveSourceDatabase = true);
    void Insert(CadMatrix3D xform,
        [NotNull] ICadDatabase pDb,
        bool preserveSourceDatabase = true);
    ObjectId Insert([NotNull] string pSourceBlockName,
        [NotNull] string pDestinationBlockName,
        ICadDatabase pDb,
        bool preserveSourceDatabase = true);
    /// <summary>
    /// Copies the listed objects under owner into destinationDatabase; sortByDrawOrder has no
    /// default, while deferXlation defaults to false.
    /// </summary>
    void DeepCloneObjects([NotNull] IReadOnlyList<ObjectId> objectIds,
        ObjectId owner,
        ICadDatabase destinationDatabase,
        bool sortByDrawOrder,
        bool deferXlation = false);
    /// <summary>
    /// Unlike DeepCloneObjects, this takes a DuplicateRecordCloning mode that chooses among
    /// ignoring, replacing or name-mangling duplicate records.
    /// </summary>
    void WblockCloneObjects([NotNull] IReadOnlyList<ObjectId> objectIds,
        ObjectId owner,
        ICadDatabase destinationDatabase,
        DuplicateRecordCloning duplicateRecordCloning,
        bool sortByDrawOrder,
        bool deferXlation = false);
    /// <summary>
    /// Returns an id mapping that callers are marked as required to use.
    /// </summary>
    [MustUseReturnValue, NotNull]
    IDbIdMapping AbortDeepClone();
    void Audit([NotNull] IDbAuditInfo pInfo);
    void RestoreOriginalXrefSymbols();
    void RestoreForwardingXrefSymbols();
    void SetThumbnailBitmap(nint pBmp);
    void SetRetainOriginalThumbnailBitmap(bool retain);
    /// <summary>
    /// Returns a bool result; bSetDbMod defaults to true.
    /// </summary>
    bool SetSecurityParams(SecurityParams secParams, bool bSetDbMod = true);
    void ResetTimes();
    void SetDimstyleData([NotNull] IDbDimStyleTableRecord pRec);
    void SetDimstyleData(ObjectId id);
    void UpdateExt(bool doBestFit = false);
    bool TryLoadLineTypeFile([NotNull] string lineTypeName, [NotNull] string filename);
    void SetTablestyle(ObjectId objId);
    void SetMLeaderstyle(ObjectId objId);
    void SetDetailViewStyle(ObjectId objectId);
    void SetSectionViewStyle(ObjectId objectId);
    void SetVisualStyle(DatabaseVisualStyle style);
    /// <summary>
    /// The bool result reports the outcome, so callers should check it rather than assume undo
    /// recording changed.
    /// </summary>
    bool TryDisableUndoRecording(bool disable);
    void SortByDrawOrder([NotNull] ObjectId[] ids);
}
