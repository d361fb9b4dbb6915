// Stand-in CAD host: the objects of a drawing database. Not a CAD system: each object keeps its kind
// and the arguments it was made with as named fields, its owner and its open state.
using System.Collections;
using Galmeria.CadInterop.Exceptions;
using KeyNotFoundException = Galmeria.CadInterop.Exceptions.KeyNotFoundException;
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.Field;
using Galmeria.CadInterop.Objects.Primitives.MText;
using Galmeria.CadInterop.Reactors.ObjectReactors;

namespace Galmeria.Cad.Stub;

/// <summary>
/// A host object: its kind (the class name without "Stub"), its fields, its id and owner in a
/// database, its erase flag and its open count. Members the jobs do not reach throw.
/// </summary>
internal abstract partial class StubDbObject : ICadDbObject, ICadDbObjectInternal
{
	private IGsNode _gsNode;

	internal string Kind => GetType().Name["Stub".Length..];
	/// <summary>The arguments and properties of the object, in the order they were set.</summary>
	internal Dictionary<string, object> Fields { get; } = [];
	internal StubDatabase Database { get; set; }
	internal ObjectId Id { get; set; }
	internal ObjectId Owner { get; set; }
	internal bool Erased { get; set; }
	internal int OpenCount { get; private set; }
	internal bool IsOpenForWrite { get; private set; }

	internal T Get<T>(string name)
	{
		if (!Fields.TryGetValue(name, out var value) || value == null)
			return default;
		return typeof(T).IsEnum && value is not T ? (T)Enum.ToObject(typeof(T), value) : (T)value;
	}

	internal StubDbObject Set(string name, object value)
	{
		Fields[name] = value;
		return this;
	}

	internal void Open(OpenMode mode)
	{
		OpenCount++;
		IsOpenForWrite = mode == OpenMode.ForWrite;
		if (IsOpenForWrite)
			Database?.Reactors?.OpenedForModify(Database, this);
	}

	internal void CloseOnce()
	{
		if (OpenCount > 0)
			OpenCount--;
		if (OpenCount > 0)
			return;
		// The last close: an object that was open for write has been modified, then it is closed.
		var written = IsOpenForWrite;
		IsOpenForWrite = false;
		if (written)
			Database?.Reactors?.Modified(Database, this);
		Database?.Reactors?.Closed(Id);
	}

	bool ICadDbObjectInternal.IsOpen => OpenCount > 0;
	int ICadDbObjectInternal.OpenCount => OpenCount;
	void ICadDbObjectInternal.WasOpened() => Open(OpenMode.ForWrite);

	bool IGiDrawable.IsPersistent => !Id.IsNull;
	ObjectId IGiDrawable.ObjectId => Id;
	DrawableType IGiDrawable.DrawableType => DrawableType.Geometry;
	IGsNode IGiDrawable.GsNode { get => _gsNode; set => _gsNode = value; }
	int IGiDrawable.SetAttributes(IGiDrawableTraits traits) => throw new NotSupportedException();
	ushort IGiDrawable.ViewportDrawLogicalFlags(IGiViewportDraw viewportDraw) => throw new NotSupportedException();

	CadDatabaseCookie ICadDbObjectReadOnly.GetDatabase() => Database == null ? throw new NoDatabaseException() : new CadDatabaseCookie(Database);
	ObjectId ICadDbObjectReadOnly.OwnerId() => Owner;
	DbHandle ICadDbObjectReadOnly.Handle() => new((ulong)Id.Value);
	ObjectId ICadDbObjectReadOnly.ExtensionDictionary() => default;
	bool ICadDbObjectReadOnly.IsEraseStatusToggled() => false;
	bool ICadDbObjectReadOnly.IsErased() => Erased;
	bool ICadDbObjectReadOnly.IsReadEnabled() => OpenCount > 0;
	bool ICadDbObjectReadOnly.IsWriteEnabled() => IsOpenForWrite;
	bool ICadDbObjectReadOnly.IsNotifyEnabled() => false;
	bool ICadDbObjectReadOnly.IsModified() => throw new NotSupportedException();
	bool ICadDbObjectReadOnly.IsModifiedXData() => throw new NotSupportedException();
	bool ICadDbObjectReadOnly.IsModifiedGraphics() => throw new NotSupportedException();
	bool ICadDbObjectReadOnly.IsNewObject() => Id.IsNull;
	bool ICadDbObjectReadOnly.IsNotifying() => false;
	bool ICadDbObjectReadOnly.IsUndoing() => false;
	bool ICadDbObjectReadOnly.IsCanceling() => false;
	bool ICadDbObjectReadOnly.IsReallyClosing() => throw new NotSupportedException();
	bool ICadDbObjectReadOnly.IsTransactionResident() => false;
	bool ICadDbObjectReadOnly.IsAProxy() => false;
	void ICadDbObjectReadOnly.AssertReadEnabled()
	{
		if (OpenCount == 0)
			throw new NotOpenForReadException();
	}
	void ICadDbObjectReadOnly.AssertNotifyEnabled() => throw new NotSupportedException();
	bool ICadDbObjectReadOnly.HasPersistentReactor(ObjectId objId) => throw new NotSupportedException();
	IDbObjectReactor[] ICadDbObjectReadOnly.Reactors() => throw new NotSupportedException();
	bool ICadDbObjectReadOnly.IsAcDbObjectIdsInFlux() => false;

	void ICadDbObject.SetOwnerId(ObjectId objId) => Owner = objId;
	void ICadDbObject.CreateExtensionDictionary() => throw new NotSupportedException();
	void ICadDbObject.ReleaseExtensionDictionary() => throw new NotSupportedException();
	void ICadDbObject.UpgradeOpen() => IsOpenForWrite = OpenCount > 0 ? true : throw new NotOpenForReadException();
	void ICadDbObject.DowngradeOpen() => IsOpenForWrite = false;
	void ICadDbObject.Close() => CloseOnce();
	void ICadDbObject.Erase(bool erasing)
	{
		AssertWriteEnabled();
		Erased = erasing;
		Database?.Reactors?.Erased(Database, this, erasing);
	}
	void ICadDbObject.HandOverTo(ICadDbObject newObject, bool keepXData, bool keepExtDict) => throw new NotSupportedException();
	void ICadDbObject.SwapIdWith(ObjectId otherId, bool swapXData, bool swapExtDict) => throw new NotSupportedException();
	void ICadDbObject.AssertWriteEnabled(bool autoUndo, bool recordModified) => AssertWriteEnabled();
	UndoRecordingCookie ICadDbObject.DisableUndoRecording() => new(Database);
	IDbFiler ICadDbObject.UndoFiler() => throw new NotSupportedException();
	void ICadDbObject.SetOdDbObjectIdsInFlux() => throw new NotSupportedException();
	bool ICadDbObject.HasSaveVersionOverride() => false;
	void ICadDbObject.SetHasSaveVersionOverride(bool bSetIt) => throw new NotSupportedException();

	/// <summary>An object in a database must be open for write to change; a new one may change freely.</summary>
	internal void AssertWriteEnabled()
	{
		if (!Id.IsNull && !IsOpenForWrite)
			throw new NotOpenForWriteException();
	}
}

/// <summary>An entity: an object with a layer, drawn in a block table record.</summary>
internal abstract partial class StubEntity : StubDbObject, ICadDbEntity
{
	internal string LayerName => Get<string>("Layer") ?? "0";

	ObjectId ICadDbEntity.BlockId() => Owner;
	Color ICadDbEntity.Color() => throw new NotSupportedException();
	void ICadDbEntity.SetColor(Color color) => throw new NotSupportedException();
	Transparency ICadDbEntity.Transparency() => throw new NotSupportedException();
	void ICadDbEntity.SetTransparency(Transparency transparency) => throw new NotSupportedException();
	string ICadDbEntity.PlotStyleName() => throw new NotSupportedException();
	PlotStyleNameType ICadDbEntity.GetPlotStyleNameId(ObjectId id) => throw new NotSupportedException();
	void ICadDbEntity.SetPlotStyleName(string newName, bool doSubentities) => throw new NotSupportedException();
	void ICadDbEntity.SetPlotStyleName(PlotStyleNameType type, ObjectId newId, bool doSubentities) => throw new NotSupportedException();
	string ICadDbEntity.Layer() => LayerName;
	ObjectId ICadDbEntity.LayerId() => Database?.FindRecord(Database.LayerTableId, LayerName)?.Id ?? default;
	void ICadDbEntity.SetLayer(string newVal, bool doSubentities, bool allowHiddenLayer)
	{
		AssertWriteEnabled();
		if (Database != null && Database.FindRecord(Database.LayerTableId, newVal) == null)
			throw new KeyNotFoundException();
		Set("Layer", newVal);
	}
	void ICadDbEntity.SetLayer(ObjectId layerId, bool doSubEntities, bool allowHiddenLayer)
	{
		AssertWriteEnabled();
		Set("Layer", Database?.Find(layerId)?.Get<string>("Name") ?? throw new KeyNotFoundException());
	}
	string ICadDbEntity.LineType() => Get<string>("LineType") ?? "ByLayer";
	ObjectId ICadDbEntity.LineTypeId() => throw new NotSupportedException();
	void ICadDbEntity.SetLineType(string newVal, bool doSubentities)
	{
		AssertWriteEnabled();
		Set("LineType", newVal);
	}
	void ICadDbEntity.SetLineType(ObjectId newVal, bool doSubentities) => throw new NotSupportedException();
	string ICadDbEntity.Material() => throw new NotSupportedException();
	ObjectId ICadDbEntity.MaterialId() => throw new NotSupportedException();
	void ICadDbEntity.SetMaterial(string newVal, bool doSubentities) => throw new NotSupportedException();
	void ICadDbEntity.SetMaterial(ObjectId newVal, bool doSubentities) => throw new NotSupportedException();
	void ICadDbEntity.SetVisualStyle(ObjectId visualStyleId, VisualStyleType vsType, bool doSubentities) => throw new NotSupportedException();
	ObjectId ICadDbEntity.VisualStyleId(VisualStyleType vsType) => throw new NotSupportedException();
	IGiMapper ICadDbEntity.GetMaterialMapper() => throw new NotSupportedException();
	void ICadDbEntity.SetMaterialMapper(IGiMapper mapper, bool doSubentities) => throw new NotSupportedException();
	double ICadDbEntity.LineTypeScale() => Fields.ContainsKey("LineTypeScale") ? Get<double>("LineTypeScale") : 1;
	void ICadDbEntity.SetLineTypeScale(double newValue, bool doSubentities)
	{
		AssertWriteEnabled();
		Set("LineTypeScale", newValue);
	}
	Visibility ICadDbEntity.Visibility() => throw new NotSupportedException();
	void ICadDbEntity.SetVisibility(Visibility newVal, bool doSubentities) => throw new NotSupportedException();
	LineWeight ICadDbEntity.LineWeight() => throw new NotSupportedException();
	void ICadDbEntity.SetLineWeight(LineWeight newVal, bool doSubentities) => throw new NotSupportedException();
	CollisionType ICadDbEntity.CollisionType() => throw new NotSupportedException();
	bool ICadDbEntity.CastShadows() => throw new NotSupportedException();
	void ICadDbEntity.SetCastShadows(bool newVal) => throw new NotSupportedException();
	bool ICadDbEntity.ReceiveShadows() => throw new NotSupportedException();
	void ICadDbEntity.SetReceiveShadows(bool newVal) => throw new NotSupportedException();
	void ICadDbEntity.SetPropertiesFrom(ICadDbEntity entity, bool doSubentities)
	{
		AssertWriteEnabled();
		Set("Layer", entity.Layer()).Set("LineType", entity.LineType());
	}
	bool ICadDbEntity.IsPlanar() => throw new NotSupportedException();
	void ICadDbEntity.GetPlane(CadPlane plane, Planarity planarity) => throw new NotSupportedException();
	void ICadDbEntity.SetDatabaseDefaults() => Set("Layer", "0");
	void ICadDbEntity.SetDatabaseDefaults(CadDatabaseCookie database) => Set("Layer", "0");
	DbExtents ICadDbEntity.GetGeomExtents() => Extents();
	CadPoint3D[] ICadDbEntity.GetGripPoints() => throw new NotSupportedException();
	CadPoint3D[] ICadDbEntity.GetOsnapPoints(OsnapMode osnapMode, GsMarker gsSelectionMark, CadPoint3D pickPoint, CadPoint3D lastPoint, CadMatrix3D viewXform) => throw new NotSupportedException();
	void ICadDbEntity.MoveGripPointsAt(int[] indices, CadVector3D offset) => throw new NotSupportedException();
	void ICadDbEntity.RecordGraphicsModified(bool graphicsModified) { }

	/// <summary>
	/// The box of the entity's points: a circle's, an arc's or an ellipse's points on the curve (from
	/// its ends and the parameters where a coordinate is extreme; a circle or an arc in its plane
	/// taken as XY), else all its point fields.
	/// </summary>
	internal DbExtents Extents()
	{
		List<CadPoint3D> points;
		var radius = Fields.GetValueOrDefault("Radius") as double?;
		if (radius != null || Fields.ContainsKey("MajorAxis"))
		{
			// A point of the curve is center + major cos t + minor sin t.
			var center = Get<CadPoint3D>("Center");
			var (major, minor) = radius is { } r ? (new CadVector3D(r, 0, 0), new CadVector3D(0, r, 0))
				: (Get<CadVector3D>("MajorAxis"), Geometry.Scale(Geometry.Cross(Geometry.Unit(Get<CadVector3D>("Normal")), Get<CadVector3D>("MajorAxis")), Get<double>("RadiusRatio")));
			var (start, end) = Fields.ContainsKey("EndAngle") ? (Get<double>("StartAngle"), Get<double>("EndAngle")) : (0, 2 * Math.PI);
			var sweep = ((end - start) % (2 * Math.PI) + 2 * Math.PI) % (2 * Math.PI);
			var parameters = new List<double> { start, start + (sweep == 0 ? 2 * Math.PI : sweep) };
			// A coordinate a cos t + b sin t is extreme where t is atan2(b, a), and half a turn on.
			foreach (var (a, b) in Geometry.Coordinates(major).Zip(Geometry.Coordinates(minor)))
				for (var t = start + ((Math.Atan2(b, a) - start) % Math.PI + Math.PI) % Math.PI; t < parameters[1]; t += Math.PI)
					parameters.Add(t);
			points = parameters.Select(t => Geometry.Add(Geometry.Add(center, Geometry.Scale(major, Math.Cos(t))), Geometry.Scale(minor, Math.Sin(t)))).ToList();
		}
		else
			points = Fields.Values.SelectMany(v => v switch { CadPoint3D p => [p], CadPoint3D[] many => many, _ => Array.Empty<CadPoint3D>() }).ToList();
		if (points.Count == 0)
			throw new InvalidOperationException($"The {Kind} has no extents.");
		return new DbExtents(new CadPoint3D(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z)),
			new CadPoint3D(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z)));
	}
}

internal sealed class StubCircle : StubEntity, IDbCircleInternal;
internal sealed class StubLine : StubEntity, IDbLineInternal;
internal sealed class StubArc : StubEntity, IDbArcInternal;
internal sealed class StubEllipse : StubEntity, IDbEllipseInternal;
internal sealed class StubPolyline : StubEntity, IDbPolylineInternal;
internal sealed class StubSpline : StubEntity, IDbSplineInternal;
internal sealed class StubText : StubEntity, IDbTextInternal;
internal sealed class StubPoint : StubEntity, IDbPointInternal;
internal sealed class StubBlockReference : StubEntity, IDbBlockReferenceInternal;

/// <summary>Multiline text: its properties are fields; measuring it is not the stand-in's work.</summary>
internal sealed class StubMText : StubEntity, IDbMTextInternal
{
	CadPoint3D IDbMText.Location { get => Get<CadPoint3D>("Location"); set => Set("Location", value); }
	CadVector3D IDbMText.Normal { get => Get<CadVector3D>("Normal"); set => Set("Normal", value); }
	CadVector3D IDbMText.Direction { get => Get<CadVector3D>("Direction"); set => Set("Direction", value); }
	double IDbMText.Rotation { get => Get<double>("Rotation"); set => Set("Rotation", value); }
	double IDbMText.Width { get => Get<double>("Width"); set => Set("Width", value); }
	double IDbMText.Ascent => throw new NotSupportedException();
	double IDbMText.Descent => throw new NotSupportedException();
	ObjectId IDbMText.TextStyle { get => Get<ObjectId>("TextStyle"); set => Set("TextStyle", value); }
	double IDbMText.TextHeight { get => Get<double>("TextHeight"); set => Set("TextHeight", value); }
	AttachmentPoint IDbMText.Attachment { get => Get<AttachmentPoint>("Attachment"); set => Set("Attachment", value); }
	FlowDirection IDbMText.FlowDirection { get => Get<FlowDirection>("FlowDirection"); set => Set("FlowDirection", value); }
	string IDbMText.Contents { get => Get<string>("Contents"); set => Set("Contents", value); }
	double IDbMText.ActualWidth => throw new NotSupportedException();
	double IDbMText.ActualHeight => throw new NotSupportedException();
	CadPoint3D[] IDbMText.BoundingPoints => throw new NotSupportedException();
	LineSpacingStyle IDbMText.LineSpacingStyle { get => Get<LineSpacingStyle>("LineSpacingStyle"); set => Set("LineSpacingStyle", value); }
	double IDbMText.LineSpacingFactor { get => Get<double>("LineSpacingFactor"); set => Set("LineSpacingFactor", value); }
	bool IDbMText.BackgroundFillOn { get => Get<bool>("BackgroundFillOn"); set => Set("BackgroundFillOn", value); }
	Color IDbMText.BackgroundFillColor { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
	double IDbMText.BackgroundScaleFactor { get => Get<double>("BackgroundScaleFactor"); set => Set("BackgroundScaleFactor", value); }
	bool IDbMText.UseBackgroundColorOn { get => Get<bool>("UseBackgroundColorOn"); set => Set("UseBackgroundColorOn", value); }
	ColumnType IDbMText.ColumnType { get => Get<ColumnType>("ColumnType"); set => Set("ColumnType", value); }
	bool IDbMText.ColumnAutoHeight { get => Get<bool>("ColumnAutoHeight"); set => Set("ColumnAutoHeight", value); }
	int IDbMText.ColumnCount { get => Get<int>("ColumnCount"); set => Set("ColumnCount", value); }
	double IDbMText.ColumnWidth { get => Get<double>("ColumnWidth"); set => Set("ColumnWidth", value); }
	double IDbMText.ColumnGutterWidth { get => Get<double>("ColumnGutterWidth"); set => Set("ColumnGutterWidth", value); }
	bool IDbMText.ColumnFlowReversed { get => Get<bool>("ColumnFlowReversed"); set => Set("ColumnFlowReversed", value); }
	void IDbMText.SetAttachmentMovingLocation(AttachmentPoint attachmentPoint) => throw new NotSupportedException();
	int IDbMText.SetContentsRtf(string content) => throw new NotSupportedException();
	void IDbMText.ExplodeFragments(DbMTextFragmentEnumerator fragmentEnumerator, IGiWorldDraw ctxt) => throw new NotSupportedException();
	ObjectId IDbMText.SetField(string pszPropName, IDbField field) => throw new NotSupportedException();
	void IDbMText.RemoveField(ObjectId fieldId) => throw new NotSupportedException();
	ObjectId IDbMText.RemoveField(string pszPropName) => throw new NotSupportedException();
	void IDbMText.ConvertFieldToText() => throw new NotSupportedException();
	void IDbMText.SetDynamicColumns(double width, double gutter, bool autoHeight) => throw new NotSupportedException();
	void IDbMText.SetStaticColumns(double width, double gutter, int count) => throw new NotSupportedException();
	double IDbMText.GetColumnHeight(int column) => throw new NotSupportedException();
	void IDbMText.SetColumnHeight(int column, double height) => throw new NotSupportedException();
	void IDbMText.GetPlane(out CadPlane plane, out Planarity type) => throw new NotSupportedException();
}

/// <summary>A symbol table: its records are the objects it owns, each with a unique "Name".</summary>
internal abstract class StubSymbolTable : StubDbObject, IDbSymbolTableInternal
{
	void IDbSymbolTableInternal.Add(IDbSymbolTableRecord record) => AddRecord((StubDbObject)record);

	internal void AddRecord(StubDbObject record)
	{
		if (Database.FindRecord(Id, record.Get<string>("Name")) != null)
			throw new DuplicateRecordNameException();
		Database.Append(record, Id);
	}
}

internal sealed class StubBlockTable : StubSymbolTable, IDbBlockTableInternal
{
	ObjectId IDbBlockTable.SpaceRecordId() => Database.ModelSpaceId;
}

internal sealed class StubLayerTable : StubSymbolTable, IDbLayerTableInternal;
internal sealed class StubTextStyleTable : StubSymbolTable, IDbTextStyleTableInternal;
internal sealed class StubLineTypeTable : StubSymbolTable, IDbLineTypeTableInternal;
internal sealed class StubDimStyleTable : StubSymbolTable, IDbDimStyleTableInternal;

/// <summary>A block: its entities are the objects it owns.</summary>
internal sealed class StubBlockTableRecord : StubDbObject, IDbBlockTableRecordInternal
{
	IDbObjectEnumerable IDbBlockTableRecord.NewIterator() => new StubIds(Database.OwnedBy(Id).Select(o => o.Id).ToList());
	void IDbBlockTableRecordInternal.AppendEntity(ICadDbEntity entity) => Database.Append((StubDbObject)entity, Id);
}

internal sealed class StubLayerTableRecord : StubDbObject, IDbLayerTableRecordInternal;
internal sealed class StubTextStyleTableRecord : StubDbObject, IDbTextStyleTableRecordInternal;
internal sealed class StubLineTypeTableRecord : StubDbObject, IDbSymbolTableRecord;
internal sealed class StubDimStyleTableRecord : StubDbObject, IDbDimStyleTableRecord;

/// <summary>A dictionary: each entry is a field, its key the name and the object's id the value.</summary>
internal sealed class StubDictionary : StubDbObject, IDbDictionaryInternal
{
	void IDbDictionaryInternal.SetAt(string key, ICadDbObject value)
	{
		var entry = (StubDbObject)value;
		if (entry.Id.IsNull)
			Database.Append(entry, Id);
		Set(key, entry.Id);
	}
}

/// <summary>The ids of a block's entities.</summary>
internal sealed class StubIds(List<ObjectId> ids) : IDbObjectEnumerable
{
	public IEnumerator<ObjectId> GetEnumerator() => ids.GetEnumerator();
	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
