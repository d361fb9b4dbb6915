// Stand-in CAD host: a drawing database of the host. Not a CAD system.
using Galmeria.CadInterop;
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.Entries;
using Galmeria.CadInterop.Objects.Primitives.DetailSymbol;
using Galmeria.CadInterop.Objects.Primitives.MLine;
using Galmeria.CadInterop.Objects.Primitives.PlotSettings;
using Galmeria.CadInterop.Reactors.DatabaseReactors;
using Galmeria.CadInterop.Services;

namespace Galmeria.Cad.Stub;

/// <summary>
/// A database of the host, in memory.
/// </summary>
internal sealed class StubDatabase(StubCadHost host) : ICadDatabase
{
	private readonly StubCadHost _host = host;

	internal CadDatabaseId Id { get; } = new();

	CadDatabaseId ICadDatabaseReadOnly.Id => Id;
	CadDbEntryBase<T> ICadDatabase.NewEntry<T>() where T : class => throw new NotSupportedException();
	double ICadDatabase.GetLtScale() => throw new NotSupportedException();
	void ICadDatabase.SetLtScale(double value) => throw new NotSupportedException();
	ObjectId[] ICadDatabase.Purge() => throw new NotSupportedException();
	void ICadDatabase.SaveAs(string fileName) => throw new NotSupportedException();
	int ICadDatabase.CountHardReferences(ObjectId[] ids) => throw new NotSupportedException();
	string ICadDatabase.ClassDxfName(CadObjectDescriptor @class) => throw new NotSupportedException();
	void ICadDatabase.CloseInput(bool bCloseFile) => throw new NotSupportedException();
	ICadDatabase ICadDatabase.Wblock(ObjectId[] outObjIds, CadPoint3D basePoint) => throw new NotSupportedException();
	ICadDatabase ICadDatabase.Wblock(ObjectId blockId) => throw new NotSupportedException();
	ICadDatabase ICadDatabase.Wblock() => throw new NotSupportedException();
	ObjectId ICadDatabase.Insert(string pBlockName, ICadDatabase pDb, bool preserveSourceDatabase) => throw new NotSupportedException();
	void ICadDatabase.Insert(CadMatrix3D xform, ICadDatabase pDb, bool preserveSourceDatabase) => throw new NotSupportedException();
	ObjectId ICadDatabase.Insert(string pSourceBlockName, string pDestinationBlockName, ICadDatabase pDb, bool preserveSourceDatabase) => throw new NotSupportedException();
	void ICadDatabase.DeepCloneObjects(IReadOnlyList<ObjectId> objectIds, ObjectId owner, ICadDatabase destinationDatabase, bool sortByDrawOrder, bool deferXlation) => throw new NotSupportedException();
	void ICadDatabase.WblockCloneObjects(IReadOnlyList<ObjectId> objectIds, ObjectId owner, ICadDatabase destinationDatabase, DuplicateRecordCloning duplicateRecordCloning, bool sortByDrawOrder, bool deferXlation) => throw new NotSupportedException();
	IDbIdMapping ICadDatabase.AbortDeepClone() => throw new NotSupportedException();
	void ICadDatabase.Audit(IDbAuditInfo pInfo) => throw new NotSupportedException();
	void ICadDatabase.RestoreOriginalXrefSymbols() => throw new NotSupportedException();
	void ICadDatabase.RestoreForwardingXrefSymbols() => throw new NotSupportedException();
	void ICadDatabase.SetThumbnailBitmap(nint pBmp) => throw new NotSupportedException();
	void ICadDatabase.SetRetainOriginalThumbnailBitmap(bool retain) => throw new NotSupportedException();
	bool ICadDatabase.SetSecurityParams(SecurityParams secParams, bool bSetDbMod) => throw new NotSupportedException();
	void ICadDatabase.ResetTimes() => throw new NotSupportedException();
	void ICadDatabase.SetDimstyleData(IDbDimStyleTableRecord pRec) => throw new NotSupportedException();
	void ICadDatabase.SetDimstyleData(ObjectId id) => throw new NotSupportedException();
	void ICadDatabase.UpdateExt(bool doBestFit) => throw new NotSupportedException();
	bool ICadDatabase.TryLoadLineTypeFile(string lineTypeName, string filename) => throw new NotSupportedException();
	void ICadDatabase.SetTablestyle(ObjectId objId) => throw new NotSupportedException();
	void ICadDatabase.SetMLeaderstyle(ObjectId objId) => throw new NotSupportedException();
	void ICadDatabase.SetDetailViewStyle(ObjectId objectId) => throw new NotSupportedException();
	void ICadDatabase.SetSectionViewStyle(ObjectId objectId) => throw new NotSupportedException();
	void ICadDatabase.SetVisualStyle(DatabaseVisualStyle style) => throw new NotSupportedException();
	bool ICadDatabase.TryDisableUndoRecording(bool disable) => throw new NotSupportedException();
	void ICadDatabase.SortByDrawOrder(ObjectId[] ids) => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetDbBlockTableId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetCurrentSpaceId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetCurrentTextStyleId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetLayerTableId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetTextStyleTableId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetLineTypeTableId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetLineTypeContinuousId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetViewTableId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetUCSTableId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetViewportTableId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetRegAppTableId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetDimStyleTableId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetMlStyleDictionaryId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetGroupDictionaryId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetLayoutDictionaryId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetPlotStyleNameDictionaryId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetMaterialDictionaryId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetVisualStyleDictionaryId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetColorDictionaryId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetScaleListDictionaryId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetNamedObjectsDictionaryId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.ActiveViewportId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetSectionManager() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.LayerZero() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GlobalMaterial() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.ByLayerMaterial() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.ByBlockMaterial() => throw new NotSupportedException();
	int ICadDatabaseReadOnly.ApproxNumObjects() => throw new NotSupportedException();
	int ICadDatabaseReadOnly.NumberOfSaves() => throw new NotSupportedException();
	DbDwgVersion ICadDatabaseReadOnly.LastSavedAsVersion() => throw new NotSupportedException();
	DbDwgVersion ICadDatabaseReadOnly.OriginalFileVersion() => throw new NotSupportedException();
	DbDwgVersion ICadDatabaseReadOnly.OriginalFileSavedByVersion() => throw new NotSupportedException();
	void ICadDatabaseReadOnly.AddDatabaseReactor(IDatabaseReactor databaseReactor) => throw new NotSupportedException();
	void ICadDatabaseReadOnly.RemoveDatabaseReactor(IDatabaseReactor databaseReactor) => throw new NotSupportedException();
	IFileDependencyManager ICadDatabaseReadOnly.FileDependencyManager() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.XrefBlockId() => throw new NotSupportedException();
	nint ICadDatabaseReadOnly.ThumbnailBitmap() => throw new NotSupportedException();
	bool ICadDatabaseReadOnly.RetainOriginalThumbnailBitmap() => throw new NotSupportedException();
	bool ICadDatabaseReadOnly.IsEmr() => throw new NotSupportedException();
	DateTime ICadDatabaseReadOnly.Tdcreate() => throw new NotSupportedException();
	DateTime ICadDatabaseReadOnly.Tdupdate() => throw new NotSupportedException();
	DateTime ICadDatabaseReadOnly.Tducreate() => throw new NotSupportedException();
	DateTime ICadDatabaseReadOnly.Tduupdate() => throw new NotSupportedException();
	DbHandle ICadDatabaseReadOnly.Handseed() => throw new NotSupportedException();
	IDbDimStyleTableRecord ICadDatabaseReadOnly.GetDimstyleData() => throw new NotSupportedException();
	string ICadDatabaseReadOnly.GetFilename() => throw new NotSupportedException();
	bool ICadDatabaseReadOnly.IsPartiallyOpened() => throw new NotSupportedException();
	IDbLayerStateManager ICadDatabaseReadOnly.GetLayerStateManager() => throw new NotSupportedException();
	IDbObjectContextManager ICadDatabaseReadOnly.ObjectContextManager() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.Tablestyle() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.MleaderStyleDictionaryId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.Mleaderstyle() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetDetailViewStyleDictionaryId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.DetailViewStyle() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetSectionViewStyleDictionaryId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.SectionViewStyle() => throw new NotSupportedException();
	DatabaseVisualStyle ICadDatabaseReadOnly.GetVisualStyle() => throw new NotSupportedException();
	void ICadDatabaseReadOnly.SaveSnapshotToBMP(string bmpPath, int bmpWidth, int bmpHeight) => throw new NotSupportedException();
}
