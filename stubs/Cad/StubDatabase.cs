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
internal sealed partial class StubDatabase : ICadDatabase
{
	private readonly StubCadHost _host;

	/// <summary>The host's object and database reactors, which the object model raises.</summary>
	internal StubObjectReactors Reactors => _host.ObjectReactors;

	internal StubDatabase(StubCadHost host)
	{
		_host = host;
		Factory = new StubPrimitivesFactory(host);
		AddDefaults();
	}

	internal CadDatabaseId Id { get; } = new();

	CadDatabaseId ICadDatabaseReadOnly.Id => Id;
	CadDbEntryBase<T> ICadDatabase.NewEntry<T>() where T : class => new StubEntry<T>(this);
	double ICadDatabase.GetLtScale() => LtScale;
	/// <summary>LTSCALE, a header variable: the database's reactors hear it will change and changed.</summary>
	void ICadDatabase.SetLtScale(double value)
	{
		var scale = value > 0 ? value : throw new ArgumentOutOfRangeException(nameof(value));
		Reactors.HeaderSysVarWillChange(this, "LTSCALE");
		LtScale = scale;
		Reactors.HeaderSysVarChanged(this, "LTSCALE");
	}
	ObjectId[] ICadDatabase.Purge() => Purge();
	void ICadDatabase.SaveAs(string fileName)
	{
		Write(fileName);
		FileName = fileName;
		Saves++;
	}
	int ICadDatabase.CountHardReferences(ObjectId[] ids) => throw new NotSupportedException();
	string ICadDatabase.ClassDxfName(CadObjectDescriptor @class) => throw new NotSupportedException();
	void ICadDatabase.CloseInput(bool bCloseFile) => throw new NotSupportedException();
	ICadDatabase ICadDatabase.Wblock(ObjectId[] outObjIds, CadPoint3D basePoint) => Wblock(outObjIds.Select(Find), basePoint);
	ICadDatabase ICadDatabase.Wblock(ObjectId blockId) => Wblock(OwnedBy(blockId), CadPoint3D.Zero);
	ICadDatabase ICadDatabase.Wblock() => CopyAll();
	ObjectId ICadDatabase.Insert(string pBlockName, ICadDatabase pDb, bool preserveSourceDatabase) => InsertBlock(pBlockName, (StubDatabase)pDb, ((StubDatabase)pDb).ModelSpaceId);
	void ICadDatabase.Insert(CadMatrix3D xform, ICadDatabase pDb, bool preserveSourceDatabase)
		=> ((StubDatabase)pDb).CopyObjects(((StubDatabase)pDb).OwnedBy(((StubDatabase)pDb).ModelSpaceId), this, ModelSpaceId, xform);
	ObjectId ICadDatabase.Insert(string pSourceBlockName, string pDestinationBlockName, ICadDatabase pDb, bool preserveSourceDatabase)
		=> InsertBlock(pDestinationBlockName, (StubDatabase)pDb, ((StubDatabase)pDb).FindRecord(((StubDatabase)pDb).BlockTableId, pSourceBlockName)?.Id ?? throw new KeyNotFoundException(pSourceBlockName));
	void ICadDatabase.DeepCloneObjects(IReadOnlyList<ObjectId> objectIds, ObjectId owner, ICadDatabase destinationDatabase, bool sortByDrawOrder, bool deferXlation)
		=> DeepClone(objectIds, owner, (StubDatabase)destinationDatabase);
	void ICadDatabase.WblockCloneObjects(IReadOnlyList<ObjectId> objectIds, ObjectId owner, ICadDatabase destinationDatabase, DuplicateRecordCloning duplicateRecordCloning, bool sortByDrawOrder, bool deferXlation)
		=> DeepClone(objectIds, owner, (StubDatabase)destinationDatabase);
	IDbIdMapping ICadDatabase.AbortDeepClone() => AbortDeepClone();
	void ICadDatabase.Audit(IDbAuditInfo pInfo) => Audit();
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
	bool ICadDatabase.TryDisableUndoRecording(bool disable)
	{
		if (IsUndoRecording != disable)
			return false;
		IsUndoRecording = !disable;
		return true;
	}
	void ICadDatabase.SortByDrawOrder(ObjectId[] ids) => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetDbBlockTableId() => BlockTableId;
	ObjectId ICadDatabaseReadOnly.GetCurrentSpaceId() => ModelSpaceId;
	ObjectId ICadDatabaseReadOnly.GetCurrentTextStyleId() => FindRecord(TextStyleTableId, "Standard")?.Id ?? default;
	ObjectId ICadDatabaseReadOnly.GetLayerTableId() => LayerTableId;
	ObjectId ICadDatabaseReadOnly.GetTextStyleTableId() => TextStyleTableId;
	ObjectId ICadDatabaseReadOnly.GetLineTypeTableId() => LineTypeTableId;
	ObjectId ICadDatabaseReadOnly.GetLineTypeContinuousId() => FindRecord(LineTypeTableId, "Continuous")?.Id ?? default;
	ObjectId ICadDatabaseReadOnly.GetViewTableId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetUCSTableId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetViewportTableId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetRegAppTableId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetDimStyleTableId() => DimStyleTableId;
	ObjectId ICadDatabaseReadOnly.GetMlStyleDictionaryId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetGroupDictionaryId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetLayoutDictionaryId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetPlotStyleNameDictionaryId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetMaterialDictionaryId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetVisualStyleDictionaryId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetColorDictionaryId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetScaleListDictionaryId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetNamedObjectsDictionaryId() => NamedObjectsId;
	ObjectId ICadDatabaseReadOnly.ActiveViewportId() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.GetSectionManager() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.LayerZero() => FindRecord(LayerTableId, "0").Id;
	ObjectId ICadDatabaseReadOnly.GlobalMaterial() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.ByLayerMaterial() => throw new NotSupportedException();
	ObjectId ICadDatabaseReadOnly.ByBlockMaterial() => throw new NotSupportedException();
	int ICadDatabaseReadOnly.ApproxNumObjects() => Objects.Count(o => !o.Erased);
	int ICadDatabaseReadOnly.NumberOfSaves() => Saves;
	DbDwgVersion ICadDatabaseReadOnly.LastSavedAsVersion() => throw new NotSupportedException();
	DbDwgVersion ICadDatabaseReadOnly.OriginalFileVersion() => throw new NotSupportedException();
	DbDwgVersion ICadDatabaseReadOnly.OriginalFileSavedByVersion() => throw new NotSupportedException();
	void ICadDatabaseReadOnly.AddDatabaseReactor(IDatabaseReactor databaseReactor) => _host.ObjectReactors.Add(this, databaseReactor);
	void ICadDatabaseReadOnly.RemoveDatabaseReactor(IDatabaseReactor databaseReactor) => _host.ObjectReactors.Remove(this, databaseReactor);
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
	string ICadDatabaseReadOnly.GetFilename() => FileName ?? "";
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
