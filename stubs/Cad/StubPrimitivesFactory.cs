// Stand-in CAD host: the primitives factory and the database's entries. Not a CAD system.
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.Dimensions;
using Galmeria.CadInterop.Objects.Primitives.Entries;
using Galmeria.CadInterop.Objects.Primitives.Hatch;
using Galmeria.CadInterop.Objects.Primitives.MText;
using Galmeria.CadInterop.Objects.Primitives.PlotSettings;

namespace Galmeria.Cad.Stub;

/// <summary>
/// Makes one stand-in object per Create* call, keeping its arguments as fields; an add-in's
/// registered class is made by the host's custom object register.
/// </summary>
internal sealed class StubPrimitivesFactory(StubCadHost host) : ICadPrimitivesFactoryInternal
{
	private static T Make<T>(params (string Name, object Value)[] fields) where T : StubDbObject, new()
	{
		var @object = new T();
		foreach (var (name, value) in fields)
			@object.Set(name, value);
		return @object;
	}

	T ICadPrimitivesFactoryInternal.CreateObject<T>() => host.CustomObjects.CreateObject<T>();
	T ICadPrimitivesFactoryInternal.CreateEntity<T>() => host.CustomObjects.CreateEntity<T>();
	CadDbEntityBase ICadPrimitivesFactoryInternal.CreateEntity(Type type) => host.CustomObjects.CreateEntity(type);
	IDbCircleInternal ICadPrimitivesFactoryInternal.CreateCircle() => Make<StubCircle>(("Center", CadPoint3D.Zero), ("Normal", CadVector3D.ZAxis), ("Radius", 0.0));
	IDbCircleInternal ICadPrimitivesFactoryInternal.CreateCircle(CadPoint3D center, CadVector3D normal, double radius)
		=> Make<StubCircle>(("Center", center), ("Normal", normal), ("Radius", radius));
	IDbEllipseInternal ICadPrimitivesFactoryInternal.CreateEllipse() => Make<StubEllipse>();
	IDbEllipseInternal ICadPrimitivesFactoryInternal.CreateEllipse(CadPoint3D center, CadVector3D unitNormal, CadVector3D majorAxis, double radiusRatio, double startAngle, double endAngle)
		=> Make<StubEllipse>(("Center", center), ("Normal", unitNormal), ("MajorAxis", majorAxis), ("RadiusRatio", radiusRatio), ("StartAngle", startAngle), ("EndAngle", endAngle));
	IDbArcInternal ICadPrimitivesFactoryInternal.CreateArc() => Make<StubArc>();
	IDbArcInternal ICadPrimitivesFactoryInternal.CreateArc(CadPoint3D center, CadVector3D normal, double radius, double startAngle, double endAngle)
		=> Make<StubArc>(("Center", center), ("Normal", normal), ("Radius", radius), ("StartAngle", startAngle), ("EndAngle", endAngle));
	IDbArcInternal ICadPrimitivesFactoryInternal.CreateArc(CadPoint3D center, double radius, double startAngle, double endAngle)
		=> Make<StubArc>(("Center", center), ("Normal", CadVector3D.ZAxis), ("Radius", radius), ("StartAngle", startAngle), ("EndAngle", endAngle));
	IDbLineInternal ICadPrimitivesFactoryInternal.CreateLine() => Make<StubLine>(("Start", CadPoint3D.Zero), ("End", CadPoint3D.Zero));
	IDbLineInternal ICadPrimitivesFactoryInternal.CreateLine(CadPoint3D start, CadPoint3D end) => Make<StubLine>(("Start", start), ("End", end));
	IDbSplineInternal ICadPrimitivesFactoryInternal.CreateSpline() => Make<StubSpline>();
	IDbSplineInternal ICadPrimitivesFactoryInternal.CreateSpline(int degree, bool rational, bool closed, bool periodic, CadPoint3D[] controlPoints, double[] knots, double[] weights, double controlPtTol, double knotTol)
		=> Make<StubSpline>(("Degree", degree), ("Rational", rational), ("Closed", closed), ("Periodic", periodic), ("ControlPoints", controlPoints),
			("Knots", knots), ("Weights", weights), ("ControlPointTolerance", controlPtTol), ("KnotTolerance", knotTol));
	IDbSplineInternal ICadPrimitivesFactoryInternal.CreateSpline(CadPoint3D[] fitPoints, CadVector3D[] startTangent, CadVector3D[] endTangent, KnotParametrization knotParam, int degree, double fitTolerance)
		=> Make<StubSpline>(("FitPoints", fitPoints), ("StartTangent", startTangent), ("EndTangent", endTangent), ("KnotParametrization", knotParam),
			("Degree", degree), ("FitTolerance", fitTolerance));
	IDbPolylineInternal ICadPrimitivesFactoryInternal.CreatePolyline() => Make<StubPolyline>(("Vertices", Array.Empty<CadPoint3D>()));
	IDb2DPolylineInternal ICadPrimitivesFactoryInternal.Create2DPolyline() => Make<Stub2DPolyline>(("Vertices", Array.Empty<CadPoint3D>()), ("Normal", CadVector3D.ZAxis));
	IDb2DPolylineInternal ICadPrimitivesFactoryInternal.Create2DPolyline(Poly2DType type, CadPoint3D[] vertices, double elevation, bool closed, double defStartWidth, double defEndWidth, double[] bulges, int[] vertexIdentifiers)
		=> Make<Stub2DPolyline>(("PolyType", type), ("Vertices", vertices), ("Normal", CadVector3D.ZAxis), ("Elevation", elevation), ("Closed", closed),
			("DefaultStartWidth", defStartWidth), ("DefaultEndWidth", defEndWidth), ("Bulges", bulges), ("VertexIdentifiers", vertexIdentifiers));
	IDb3DPolylineInternal ICadPrimitivesFactoryInternal.Create3DPolyline() => Make<Stub3DPolyline>(("Vertices", Array.Empty<CadPoint3D>()));
	IDb3DPolylineInternal ICadPrimitivesFactoryInternal.Create3DPolyline(Poly3DType type, CadPoint3D[] vertices, bool closed)
		=> Make<Stub3DPolyline>(("PolyType", type), ("Vertices", vertices), ("Closed", closed));
	IDb3DSolidInternal ICadPrimitivesFactoryInternal.Create3DSolid() => Make<Stub3DSolid>();
	IDbTextInternal ICadPrimitivesFactoryInternal.CreateText() => Make<StubText>(("Position", CadPoint3D.Zero), ("Text", ""));
	IDbTextInternal ICadPrimitivesFactoryInternal.CreateText(CadPoint3D position, string text, ObjectId style, double height, double rotation, CadVector3D normal)
		=> Make<StubText>(("Position", position), ("Text", text), ("TextStyle", style), ("Height", height), ("Rotation", rotation), ("Normal", normal));
	IDbPolyFaceMeshInternal ICadPrimitivesFactoryInternal.CreatePolyFaceMesh() => Make<StubPolyFaceMesh>();
	IDbSubDMeshInternal ICadPrimitivesFactoryInternal.CreateSubDMesh() => Make<StubSubDMesh>();
	IDbSubDMeshInternal ICadPrimitivesFactoryInternal.CreateSubDMesh(IReadOnlyList<CadPoint3D> vertces, IReadOnlyList<int> indices)
		=> Make<StubSubDMesh>(("Vertices", vertces.ToArray()), ("Faces", indices.ToArray()));
	IDbFaceInternal ICadPrimitivesFactoryInternal.CreateFace() => Make<StubFace>();
	IDbAttributeInternal ICadPrimitivesFactoryInternal.CreateAttribute() => Make<StubAttribute>();
	IDbBlockTableInternal ICadPrimitivesFactoryInternal.CreateBlockTable() => Make<StubBlockTable>();
	IDbBlockTableRecordInternal ICadPrimitivesFactoryInternal.CreateBlockTableRecord(string name) => Make<StubBlockTableRecord>(("Name", name));
	IDbLineTypeTableInternal ICadPrimitivesFactoryInternal.CreateLineTypeTable() => Make<StubLineTypeTable>();
	IDbDictionaryInternal ICadPrimitivesFactoryInternal.CreateDictionary() => Make<StubDictionary>();
	IDbHatchInternal ICadPrimitivesFactoryInternal.CreateHatch() => Make<StubHatch>();
	IDbPointInternal ICadPrimitivesFactoryInternal.CreatePoint(CadPoint3D point) => Make<StubPoint>(("Position", point));
	IDbBlockReferenceInternal ICadPrimitivesFactoryInternal.CreateBlockReference(ObjectId blockTableRecordId, CadMatrix3D transformation)
		=> Make<StubBlockReference>(("BlockTableRecord", blockTableRecordId), ("Transformation", transformation));
	IDbPolygonMeshInternal ICadPrimitivesFactoryInternal.CreatePolygonMesh() => Make<StubPolygonMesh>();
	IDbRegionInternal ICadPrimitivesFactoryInternal.CreateRegion() => Make<StubRegion>();
	IDbMTextInternal ICadPrimitivesFactoryInternal.CreateMText() => Make<StubMText>(("Contents", ""));

	/// <summary>An MText from its data; none when the text is empty, as the host makes none.</summary>
	IDbMTextInternal ICadPrimitivesFactoryInternal.TryCreateMText(MTextData mTextData)
	{
		if (string.IsNullOrEmpty(mTextData.Text))
			return null;
		var mText = Make<StubMText>(("Contents", mTextData.Text), ("TextStyle", mTextData.TextStyleId), ("TextHeight", mTextData.TextHeight),
			("Location", mTextData.Location), ("Normal", mTextData.Normal), ("Direction", mTextData.Direction), ("Attachment", mTextData.AttachmentPoint),
			("BackgroundFillOn", mTextData.BackgroundFill));
		if (mTextData.Width is { } width)
			mText.Set("Width", width);
		if (mTextData.BackgroundScaleFactor is { } factor)
			mText.Set("BackgroundScaleFactor", factor);
		return mText;
	}

	IDbPlotSettingsInternal ICadPrimitivesFactoryInternal.CreatePlotSettings() => Make<StubPlotSettings>();
	IDbAttributeDefinitionInternal ICadPrimitivesFactoryInternal.CreateAttributeDefinition() => Make<StubAttributeDefinition>();
	IDbDimStyleTableInternal ICadPrimitivesFactoryInternal.CreateDimStyleTable() => Make<StubDimStyleTable>();
	IDbLayerTableInternal ICadPrimitivesFactoryInternal.CreateLayerTable() => Make<StubLayerTable>();
	IDbTextStyleTableInternal ICadPrimitivesFactoryInternal.CreateTextStyleTable() => Make<StubTextStyleTable>();
	IDbLayoutInternal ICadPrimitivesFactoryInternal.CreateLayout() => Make<StubLayout>();
	IDbOrdinateDimensionInternal ICadPrimitivesFactoryInternal.CreateOrdinateDimension() => Make<StubOrdinateDimension>();
	IDbRotatedDimensionInternal ICadPrimitivesFactoryInternal.CreateRotatedDimension() => Make<StubRotatedDimension>();
	IDbLayerTableRecordInternal ICadPrimitivesFactoryInternal.CreateLayerTableRecord(string name) => Make<StubLayerTableRecord>(("Name", name));
	IDbTextStyleTableRecordInternal ICadPrimitivesFactoryInternal.CreateTextStyleTableRecord(string name) => Make<StubTextStyleTableRecord>(("Name", name));
	IDb3DPolylineVertexInternal ICadPrimitivesFactoryInternal.Create3DPolylineVertex(CadPoint3D position) => Make<Stub3DPolylineVertex>(("Position", position));
	IDbSurfaceInternal ICadPrimitivesFactoryInternal.CreateSurface() => Make<StubSurface>();
	IDbPolyFaceMeshVertexInternal ICadPrimitivesFactoryInternal.CreatePolyFaceMeshVertex(CadPoint3D position) => Make<StubPolyFaceMeshVertex>(("Position", position));
	/// <summary>A face record; its vertex numbers are kept as ints, which the drawing file holds.</summary>
	IDbFaceRecordInternal ICadPrimitivesFactoryInternal.CreateFaceRecord(short firstVertex, short secondVertex, short thirdVertex)
		=> Make<StubFaceRecord>(("FirstVertex", (int)firstVertex), ("SecondVertex", (int)secondVertex), ("ThirdVertex", (int)thirdVertex));
	IDbPolygonMeshVertexInternal ICadPrimitivesFactoryInternal.CreatePolygonMeshVertex(CadPoint3D position) => Make<StubPolygonMeshVertex>(("Position", position));
	IDbViewportTableRecordInternal ICadPrimitivesFactoryInternal.CreateViewportTableRecord() => Make<StubViewportTableRecord>();
}

/// <summary>
/// An entry of a database: Append puts its object where its kind belongs (entities in model
/// space); an add-in's custom object goes in with a record of its own.
/// </summary>
internal sealed class StubEntry<T>(StubDatabase database) : CadDbEntryBase<T>(database.Factory) where T : class, ICadDbObject
{
	private protected override void AppendToOwner(T @object) => database.AppendNew(@object as StubDbObject ?? new StubCustom().Attach(@object));
}
