/*
 * Internal read-only contract for a drawing database. It exposes the database identity, ObjectIds
 * of symbol tables, dictionaries and default objects, save counts and version values, timestamps,
 * related managers and reactor registration.
 */
using System;
using Galmeria.CadInterop.Reactors.DatabaseReactors;
using Galmeria.CadInterop.Services;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

internal interface ICadDatabaseReadOnly
{
    /// <summary>
    /// Marked never null; it identifies the database across the interop layer.
    /// </summary>
    [NotNull]
    CadDatabaseId Id { get; }
    /// <summary>
    /// Each table getter returns the ObjectId of that table, not the table itself; callers open it
    /// separately.
    /// </summary>
    ObjectId GetDbBlockTableId();
    ObjectId GetCurrentSpaceId();
    ObjectId GetCurrentTextStyleId();
    ObjectId GetLayerTableId();
    ObjectId GetTextStyleTableId();
    ObjectId GetLineTypeTableId();
    ObjectId GetLineTypeContinuousId();
    ObjectId GetViewTableId();
    ObjectId GetUCSTableId();
    ObjectId GetViewportTableId();
    ObjectId GetRegAppTableId();
    ObjectId GetDimStyleTableId();
    /// <summary>
    /// Dictionary getters likewise return only the dictionary's ObjectId.
    /// </summary>
    ObjectId GetMlStyleDictionaryId();
    ObjectId GetGroupDictionaryId();
    ObjectId GetLayoutDictionaryId();
    ObjectId GetPlotStyleNameDictionaryId();
    ObjectId GetMaterialDictionaryId();
    ObjectId GetVisualStyleDictionaryId();
    ObjectId GetColorDictionaryId();
    ObjectId GetScaleListDictionaryId();
    ObjectId GetNamedObjectsDictionaryId();
    ObjectId ActiveViewportId();
    ObjectId GetSectionManager();
    /// <summary>
    /// LayerZero and the three material getters return ids of default objects rather than
    /// containers.
    /// </summary>
    ObjectId LayerZero();
    ObjectId GlobalMaterial();
    ObjectId ByLayerMaterial();
    ObjectId ByBlockMaterial();
    /// <summary>
    /// ApproxNumObjects and NumberOfSaves return plain int counts.
    /// </summary>
    int ApproxNumObjects();
    int NumberOfSaves();
    /// <summary>
    /// These three return DbDwgVersion values. An unrecognised version may map to DhlUnknown,
    /// depending on the implementation.
    /// </summary>
    DbDwgVersion LastSavedAsVersion();
    DbDwgVersion OriginalFileVersion();
    DbDwgVersion OriginalFileSavedByVersion();
    /// <summary>
    /// Registration is paired with RemoveDatabaseReactor, which takes the same reactor instance.
    /// </summary>
    [UsedImplicitly]
    void AddDatabaseReactor([NotNull] IDatabaseReactor databaseReactor);
    [UsedImplicitly]
    void RemoveDatabaseReactor([NotNull] IDatabaseReactor databaseReactor);
    [NotNull]
    IFileDependencyManager FileDependencyManager();
    ObjectId XrefBlockId();
    /// <summary>
    /// Returned as a native-sized handle, paired with SetThumbnailBitmap on the read-write
    /// interface.
    /// </summary>
    nint ThumbnailBitmap();
    bool RetainOriginalThumbnailBitmap();
    bool IsEmr();
    /// <summary>
    /// Tdcreate, Tdupdate, Tducreate and Tduupdate each return a DateTime.
    /// </summary>
    DateTime Tdcreate();
    DateTime Tdupdate();
    DateTime Tducreate();
    DateTime Tduupdate();
    DbHandle Handseed();
    /// <summary>
    /// Marked never null, like the other manager and data getters in this contract.
    /// </summary>
    [NotNull]
    IDbDimStyleTableRecord GetDimstyleData();
    [NotNull]
    string GetFilename();
    bool IsPartiallyOpened();
    [NotNull]
    IDbLayerStateManager GetLayerStateManager();
    [NotNull]
    IDbObjectContextManager ObjectContextManager();
    /// <summary>
    /// Style getters return the ObjectId of the current style; the paired setters on the read-write
    /// interface take an ObjectId.
    /// </summary>
    ObjectId Tablestyle();
    ObjectId MleaderStyleDictionaryId();
    ObjectId Mleaderstyle();
    ObjectId GetDetailViewStyleDictionaryId();
    ObjectId DetailViewStyle();
    ObjectId GetSectionViewStyleDictionaryId();
    ObjectId SectionViewStyle();
    DatabaseVisualStyle GetVisualStyle();
    /// <summary>
    /// Writes a bitmap of the given width and height to bmpPath.
    /// </summary>
    [UsedImplicitly]
    void SaveSnapshotToBMP([NotNull] string bmpPath, int bmpWidth, int bmpHeight);
}
