// Stand-in CAD host: 2D and 3D polylines, hatches, dimensions, attributes, plot settings and layouts.
// Not a CAD system: each keeps its arguments and properties as fields.
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.Dimensions;
using Galmeria.CadInterop.Objects.Primitives.Entries;
using Galmeria.CadInterop.Objects.Primitives.Hatch;
using Galmeria.CadInterop.Objects.Primitives.MText;
using Galmeria.CadInterop.Objects.Primitives.PlotSettings;

namespace Galmeria.Cad.Stub;

/// <summary>A 2D polyline: its "Vertices", "Closed" and the rest are fields; its vertex entries are not the stand-in's.</summary>
internal sealed class Stub2DPolyline : StubEntity, IDb2DPolylineInternal
{
	Poly2DType IDb2DPolyline.PolyType { get => Get<Poly2DType>("PolyType"); set => Set("PolyType", value); }
	double IDb2DPolyline.DefaultStartWidth { get => Get<double>("DefaultStartWidth"); set => Set("DefaultStartWidth", value); }
	double IDb2DPolyline.DefaultEndWidth { get => Get<double>("DefaultEndWidth"); set => Set("DefaultEndWidth", value); }
	double IDb2DPolyline.Thickness { get => Get<double>("Thickness"); set => Set("Thickness", value); }
	CadVector3D IDb2DPolyline.Normal { get => Get<CadVector3D>("Normal"); set => Set("Normal", value); }
	double IDb2DPolyline.Elevation { get => Get<double>("Elevation"); set => Set("Elevation", value); }
	/// <summary>
	/// In this stub ConvertToPolyType throws NotSupportedException instead of changing the
	/// polyline's type, as a host polyline does.
	/// </summary>
	void IDb2DPolyline.ConvertToPolyType(Poly2DType newValue) => throw new NotSupportedException();
	void IDb2DPolyline.MakeClosed() => Set("Closed", true);
	void IDb2DPolyline.MakeOpen() => Set("Closed", false);
	bool IDb2DPolyline.IsLineTypeGenerationOn() => throw new NotSupportedException();
	void IDb2DPolyline.SetLineTypeGenerationOn() => throw new NotSupportedException();
	void IDb2DPolyline.SetLineTypeGenerationOff() => throw new NotSupportedException();
	/// <summary>
	/// Straighten and the fitting methods throw NotSupportedException in this stub, whereas a host
	/// polyline reshapes its vertices.
	/// </summary>
	void IDb2DPolyline.Straighten() => throw new NotSupportedException();
	void IDb2DPolyline.SplineFit() => throw new NotSupportedException();
	void IDb2DPolyline.SplineFit(Poly2DType splineType, short splineSegments) => throw new NotSupportedException();
	void IDb2DPolyline.CurveFit() => throw new NotSupportedException();
	/// <summary>
	/// New vertex entries, the sequence end and the vertex iterator all throw here, so this stub's
	/// vertices cannot be read or added through these members, unlike a host polyline's.
	/// </summary>
	CadDbEntryBase<T> IDb2DPolyline.NewEntry<T>() => throw new NotSupportedException();
	IDbSequenceEnd IDb2DPolyline.OpenSequenceEnd(OpenMode openMode) => throw new NotSupportedException();
	IDbObjectEnumerable IDb2DPolyline.VertexIterator() => throw new NotSupportedException();
	CadPoint3D IDb2DPolyline.VertexPosition(IDb2DVertex vertex) => throw new NotSupportedException();
}

/// <summary>A 3D polyline: its "Vertices", "Closed" and type are fields; its vertex entries are not the stand-in's.</summary>
internal sealed class Stub3DPolyline : StubEntity, IDb3DPolylineInternal
{
	Poly2DType IDb3DPolyline.PolyType { get => Get<Poly2DType>("PolyType"); set => Set("PolyType", value); }
	void IDb3DPolyline.ConvertToPolyType(Poly2DType newValue) => throw new NotSupportedException();
	void IDb3DPolyline.MakeClosed() => Set("Closed", true);
	void IDb3DPolyline.MakeOpen() => Set("Closed", false);
	void IDb3DPolyline.Straighten() => throw new NotSupportedException();
	void IDb3DPolyline.SplineFit() => throw new NotSupportedException();
	void IDb3DPolyline.SplineFit(Poly2DType splineType, short splineSegments) => throw new NotSupportedException();
	CadDbEntryBase<T> IDb3DPolyline.NewEntry<T>() => throw new NotSupportedException();
	IDbSequenceEnd IDb3DPolyline.OpenSequenceEnd(OpenMode openMode) => throw new NotSupportedException();
	IDbObjectEnumerable IDb3DPolyline.VertexIterator() => throw new NotSupportedException();
	/// <summary>
	/// AppendVertex throws in this stub instead of adding the vertex to the polyline.
	/// </summary>
	void IDb3DPolylineInternal.AppendVertex(IDb3DPolylineVertex vertex) => throw new NotSupportedException();
}

internal sealed class Stub3DPolylineVertex : StubEntity, IDb3DPolylineVertexInternal
{
	Vertex3DType IDb3DPolylineVertex.VertexType { get => Get<Vertex3DType>("VertexType"); set => Set("VertexType", value); }
	CadPoint3D IDb3DPolylineVertex.Position { get => Get<CadPoint3D>("Position"); set => Set("Position", value); }
}

internal sealed class StubAttribute : StubEntity, IDbAttributeInternal;
internal sealed class StubAttributeDefinition : StubEntity, IDbAttributeDefinitionInternal;
internal sealed class StubLayout : StubDbObject, IDbLayoutInternal;
internal sealed class StubViewportTableRecord : StubDbObject, IDbViewportTableRecordInternal;

/// <summary>A hatch: its settable properties are fields; loops, patterns and gradients are not the stand-in's work.</summary>
internal sealed class StubHatch : StubEntity, IDbHatchInternal
{
	double IDbHatch.Elevation { get => Get<double>("Elevation"); set => Set("Elevation", value); }
	CadVector3D IDbHatch.Normal { get => Get<CadVector3D>("Normal"); set => Set("Normal", value); }
	/// <summary>
	/// BackgroundColor throws on both get and set in this stub, as do the loop, pattern and
	/// gradient members below that are not stored as fields; a host hatch supports them.
	/// </summary>
	Color IDbHatch.BackgroundColor { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
	int IDbHatch.NumLoops => throw new NotSupportedException();
	HatchObjectType IDbHatch.HatchObjectType { get => Get<HatchObjectType>("HatchObjectType"); set => Set("HatchObjectType", value); }
	bool IDbHatch.IsGradient => throw new NotSupportedException();
	bool IDbHatch.IsHatch => throw new NotSupportedException();
	GradientPatternType IDbHatch.GradientType => throw new NotSupportedException();
	string IDbHatch.GradientName => throw new NotSupportedException();
	double IDbHatch.GradientAngle { get => Get<double>("GradientAngle"); set => Set("GradientAngle", value); }
	bool IDbHatch.GradientOneColorMode { get => Get<bool>("GradientOneColorMode"); set => Set("GradientOneColorMode", value); }
	float IDbHatch.ShadeTintValue { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
	float IDbHatch.GradientShift { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
	HatchPatternType IDbHatch.PatternType => throw new NotSupportedException();
	string IDbHatch.PatternName => throw new NotSupportedException();
	double IDbHatch.PatternAngle { get => Get<double>("PatternAngle"); set => Set("PatternAngle", value); }
	double IDbHatch.PatternSpace { get => Get<double>("PatternSpace"); set => Set("PatternSpace", value); }
	double IDbHatch.PatternScale { get => Get<double>("PatternScale"); set => Set("PatternScale", value); }
	bool IDbHatch.PatternDouble { get => Get<bool>("PatternDouble"); set => Set("PatternDouble", value); }
	int IDbHatch.NumPatternDefinitions => throw new NotSupportedException();
	HatchStyle IDbHatch.HatchStyle { get => Get<HatchStyle>("HatchStyle"); set => Set("HatchStyle", value); }
	int IDbHatch.NumHatchLines => throw new NotSupportedException();
	bool IDbHatch.IsSolidFill => throw new NotSupportedException();
	/// <summary>
	/// Area throws here, whereas a host hatch computes it from its loops.
	/// </summary>
	double IDbHatch.Area => throw new NotSupportedException();
	CadPoint2D IDbHatch.OriginPoint { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
	int IDbHatch.LoopTypeAt(int loopIndex) => throw new NotSupportedException();
	IGeCurve2D[] IDbHatch.GetLoopAt(int loopIndex) => throw new NotSupportedException();
	void IDbHatch.GetLoopAt(int loopIndex, out CadPoint2D[] vertices, out double[] bulges) => throw new NotSupportedException();
	void IDbHatch.AppendLoop(int loopType, IGeCurve2D[] edgePtrs) => throw new NotSupportedException();
	void IDbHatch.AppendLoop(int loopType, CadPoint2D[] vertices, double[] bulges) => throw new NotSupportedException();
	void IDbHatch.AppendLoop(int loopType, ObjectId[] dbObjIds) => throw new NotSupportedException();
	void IDbHatch.InsertLoopAt(int loopIndex, int loopType, IGeCurve2D[] edgePtrs) => throw new NotSupportedException();
	void IDbHatch.InsertLoopAt(int loopIndex, int loopType, CadPoint2D[] vertices, double[] bulges) => throw new NotSupportedException();
	void IDbHatch.InsertLoopAt(int loopIndex, int loopType, ObjectId[] dbObjIds) => throw new NotSupportedException();
	void IDbHatch.RemoveLoopAt(int loopIndex) => throw new NotSupportedException();
	bool IDbHatch.Associative() => Get<bool>("Associative");
	void IDbHatch.SetAssociative(bool isAssociative) => Set("Associative", isAssociative);
	ObjectId[] IDbHatch.GetAssocObjIdsAt(int loopIndex) => throw new NotSupportedException();
	ObjectId[] IDbHatch.GetAssocObjIds() => throw new NotSupportedException();
	void IDbHatch.RemoveAssocObjIds() => throw new NotSupportedException();
	void IDbHatch.SetGradient(GradientPatternType gradientType, string gradName) => throw new NotSupportedException();
	void IDbHatch.GetGradientColors(out Color[] colors, out double[] values) => throw new NotSupportedException();
	void IDbHatch.SetGradientColors(Color[] colors, double[] values) => throw new NotSupportedException();
	Color IDbHatch.EvaluateGradientColorAt(float value) => throw new NotSupportedException();
	void IDbHatch.SetPattern(HatchPatternType patType, string patName) => throw new NotSupportedException();
	void IDbHatch.GetPatternDefinitionAt(int index, out double angle, out double baseX, out double baseY, out double offsetX, out double offsetY, out double[] dashes)
		=> throw new NotSupportedException();
	void IDbHatch.EvaluateHatch(bool bUnderestimateNumLines) => throw new NotSupportedException();
	void IDbHatch.GetHatchLineDataAt(int index, out CadPoint2D startPt, out CadPoint2D endPt) => throw new NotSupportedException();
	void IDbHatch.GetHatchLinesData(out CadPoint2D[] startPts, out CadPoint2D[] endPts) => throw new NotSupportedException();
	void IDbHatch.ModifiedGraphics(ICadDbEntity pObj) => throw new NotSupportedException();
}

/// <summary>Plot settings: the settable properties are fields; the plot device's values are not the stand-in's.</summary>
internal sealed class StubPlotSettings : StubDbObject, IDbPlotSettingsInternal
{
	string IDbPlotSettings.PlotSettingsName { get => Get<string>("PlotSettingsName") ?? ""; set => Set("PlotSettingsName", value); }
	/// <summary>
	/// Values that come from the plot device, such as PlotCfgName and CanonicalMediaName, throw in
	/// this stub rather than reporting the device's settings.
	/// </summary>
	string IDbPlotSettings.PlotCfgName => throw new NotSupportedException();
	string IDbPlotSettings.CanonicalMediaName => throw new NotSupportedException();
	PlotPaperUnits IDbPlotSettings.PlotPaperUnits => throw new NotSupportedException();
	bool IDbPlotSettings.PlotViewportBorders { get => Get<bool>("PlotViewportBorders"); set => Set("PlotViewportBorders", value); }
	bool IDbPlotSettings.PlotPlotStyles { get => Get<bool>("PlotPlotStyles"); set => Set("PlotPlotStyles", value); }
	bool IDbPlotSettings.ShowPlotStyles { get => Get<bool>("ShowPlotStyles"); set => Set("ShowPlotStyles", value); }
	PlotRotation IDbPlotSettings.PlotRotation => throw new NotSupportedException();
	bool IDbPlotSettings.PlotCentered => throw new NotSupportedException();
	bool IDbPlotSettings.PlotHidden { get => Get<bool>("PlotHidden"); set => Set("PlotHidden", value); }
	ShadePlotType IDbPlotSettings.ShadePlot { get => Get<ShadePlotType>("ShadePlot"); set => Set("ShadePlot", value); }
	ShadePlotResLevel IDbPlotSettings.ShadePlotResLevel { get => Get<ShadePlotResLevel>("ShadePlotResLevel"); set => Set("ShadePlotResLevel", value); }
	short IDbPlotSettings.ShadePlotCustomDpi { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
	PlotType IDbPlotSettings.PlotType => throw new NotSupportedException();
	string IDbPlotSettings.PlotViewName => throw new NotSupportedException();
	bool IDbPlotSettings.UseStandardScale => throw new NotSupportedException();
	string IDbPlotSettings.CurrentStyleSheet => throw new NotSupportedException();
	StdScaleType IDbPlotSettings.StdScaleType => throw new NotSupportedException();
	double IDbPlotSettings.StdScale => throw new NotSupportedException();
	bool IDbPlotSettings.ScaleLineWeights { get => Get<bool>("ScaleLineWeights"); set => Set("ScaleLineWeights", value); }
	bool IDbPlotSettings.PrintLineWeights { get => Get<bool>("PrintLineWeights"); set => Set("PrintLineWeights", value); }
	bool IDbPlotSettings.DrawViewPortsFirst { get => Get<bool>("DrawViewPortsFirst"); set => Set("DrawViewPortsFirst", value); }
	bool IDbPlotSettings.ModelType => throw new NotSupportedException();
	ObjectId IDbPlotSettings.ShadePlotId => throw new NotSupportedException();
	bool IDbPlotSettings.PlotWireframe => throw new NotSupportedException();
	bool IDbPlotSettings.PlotAsRaster => throw new NotSupportedException();
	void IDbPlotSettings.AddToPlotSettingsDict(CadDatabaseCookie towhichDb) => throw new NotSupportedException();
	void IDbPlotSettings.GetPlotPaperMargins(out double printableXmin, out double printableYmin, out double printableXmax, out double printableYmax) => throw new NotSupportedException();
	void IDbPlotSettings.GetPlotPaperSize(out double paperWidth, out double paperHeight) => throw new NotSupportedException();
	void IDbPlotSettings.GetPlotOrigin(out double x, out double y) => throw new NotSupportedException();
	void IDbPlotSettings.GetPlotWindowArea(out double xmin, out double ymin, out double xmax, out double ymax) => throw new NotSupportedException();
	void IDbPlotSettings.GetCustomPrintScale(out double numerator, out double denominator) => throw new NotSupportedException();
	void IDbPlotSettings.SetShadePlot(ShadePlotType type, ObjectId shadePlotId) => throw new NotSupportedException();
}

/// <summary>A dimension: its settable properties are fields; its block, text and measurement are not the stand-in's work.</summary>
internal abstract class StubDimension : StubEntity, IDbDimension
{
	CadPoint3D IDbDimension.TextPosition { get => Get<CadPoint3D>("TextPosition"); set => Set("TextPosition", value); }
	bool IDbDimension.IsUsingDefaultTextPosition => throw new NotSupportedException();
	CadVector3D IDbDimension.Normal { get => Get<CadVector3D>("Normal"); set => Set("Normal", value); }
	double IDbDimension.Elevation { get => Get<double>("Elevation"); set => Set("Elevation", value); }
	string IDbDimension.DimensionText { get => Get<string>("DimensionText") ?? ""; set => Set("DimensionText", value); }
	double IDbDimension.TextRotation { get => Get<double>("TextRotation"); set => Set("TextRotation", value); }
	ObjectId IDbDimension.DimensionStyle { get => Get<ObjectId>("DimensionStyle"); set => Set("DimensionStyle", value); }
	AttachmentPoint IDbDimension.TextAttachment { get => Get<AttachmentPoint>("TextAttachment"); set => Set("TextAttachment", value); }
	LineSpacingStyle IDbDimension.TextLineSpacingStyle { get => Get<LineSpacingStyle>("TextLineSpacingStyle"); set => Set("TextLineSpacingStyle", value); }
	double IDbDimension.TextLineSpacingFactor { get => Get<double>("TextLineSpacingFactor"); set => Set("TextLineSpacingFactor", value); }
	double IDbDimension.HorizontalRotation { get => Get<double>("HorizontalRotation"); set => Set("HorizontalRotation", value); }
	ObjectId IDbDimension.DimBlockId { get => Get<ObjectId>("DimBlockId"); set => Set("DimBlockId", value); }
	CadPoint3D IDbDimension.DimBlockPosition { get => Get<CadPoint3D>("DimBlockPosition"); set => Set("DimBlockPosition", value); }
	/// <summary>
	/// Measurement throws in this stub, whereas a host dimension measures its geometry.
	/// </summary>
	double IDbDimension.Measurement => throw new NotSupportedException();
	bool IDbDimension.IsDynamicDimension { get => Get<bool>("IsDynamicDimension"); set => Set("IsDynamicDimension", value); }
	bool IDbDimension.ArrowFirstIsFlipped { get => Get<bool>("ArrowFirstIsFlipped"); set => Set("ArrowFirstIsFlipped", value); }
	bool IDbDimension.ArrowSecondIsFlipped { get => Get<bool>("ArrowSecondIsFlipped"); set => Set("ArrowSecondIsFlipped", value); }
	bool IDbDimension.Inspection { get => Get<bool>("Inspection"); set => Set("Inspection", value); }
	int IDbDimension.InspectionFrame { get => Get<int>("InspectionFrame"); set => Set("InspectionFrame", value); }
	string IDbDimension.InspectionLabel { get => Get<string>("InspectionLabel") ?? ""; set => Set("InspectionLabel", value); }
	string IDbDimension.InspectionRate { get => Get<string>("InspectionRate") ?? ""; set => Set("InspectionRate", value); }
	bool IDbDimension.IsConstraintDynamic { get => Get<bool>("IsConstraintDynamic"); set => Set("IsConstraintDynamic", value); }
	bool IDbDimension.ShouldParticipateInOpm { get => Get<bool>("ShouldParticipateInOpm"); set => Set("ShouldParticipateInOpm", value); }
	void IDbDimension.UseSetTextPosition() => throw new NotSupportedException();
	void IDbDimension.UseDefaultTextPosition() => throw new NotSupportedException();
	CadPlane IDbDimension.GetPlane(Planarity planarity) => throw new NotSupportedException();
	ObjectId IDbDimension.GetDimstyleDataId() => throw new NotSupportedException();
	CadDbEntryBase<T> IDbDimension.NewEntry<T>() => throw new NotSupportedException();
	void IDbDimension.SetDimstyleData(ObjectId newDataId) => throw new NotSupportedException();
	void IDbDimension.RecomputeDimBlock(bool forceUpdate) => throw new NotSupportedException();
	void IDbDimension.GenerateLayout() => throw new NotSupportedException();
	void IDbDimension.FormatMeasurement(out string textContentBuffer, double measurement, string dimensionText) => throw new NotSupportedException();
	void IDbDimension.RemoveTextField() => throw new NotSupportedException();
	void IDbDimension.FieldToMText(IDbMText dimMText) => throw new NotSupportedException();
	void IDbDimension.FieldFromMText(IDbMText dimMText) => throw new NotSupportedException();
	CadMatrix3D IDbDimension.BlockTransform() => throw new NotSupportedException();
	bool IDbDimension.IsConstraintObject() => throw new NotSupportedException();
	bool IDbDimension.IsConstraintObject(out bool hasExpression, out bool isReferenceConstraint) => throw new NotSupportedException();
}

internal sealed class StubOrdinateDimension : StubDimension, IDbOrdinateDimensionInternal
{
	/// <summary>
	/// The axis queries, UseXAxis and UseYAxis all throw in this stub, whereas a host ordinate
	/// dimension reports and switches the axis it measures along.
	/// </summary>
	bool IDbOrdinateDimension.IsUsingXAxis => throw new NotSupportedException();
	bool IDbOrdinateDimension.IsUsingYAxis => throw new NotSupportedException();
	CadPoint3D IDbOrdinateDimension.Origin { get => Get<CadPoint3D>("Origin"); set => Set("Origin", value); }
	CadPoint3D IDbOrdinateDimension.DefiningPoint { get => Get<CadPoint3D>("DefiningPoint"); set => Set("DefiningPoint", value); }
	CadPoint3D IDbOrdinateDimension.LeaderEndPoint { get => Get<CadPoint3D>("LeaderEndPoint"); set => Set("LeaderEndPoint", value); }
	void IDbOrdinateDimension.UseXAxis() => throw new NotSupportedException();
	void IDbOrdinateDimension.UseYAxis() => throw new NotSupportedException();
}

internal sealed class StubRotatedDimension : StubDimension, IDbRotatedDimensionInternal
{
	CadPoint3D IDbRotatedDimension.XLine1Point { get => Get<CadPoint3D>("XLine1Point"); set => Set("XLine1Point", value); }
	CadPoint3D IDbRotatedDimension.XLine2Point { get => Get<CadPoint3D>("XLine2Point"); set => Set("XLine2Point", value); }
	CadPoint3D IDbRotatedDimension.DimLinePoint { get => Get<CadPoint3D>("DimLinePoint"); set => Set("DimLinePoint", value); }
	double IDbRotatedDimension.Oblique { get => Get<double>("Oblique"); set => Set("Oblique", value); }
	double IDbRotatedDimension.Rotation { get => Get<double>("Rotation"); set => Set("Rotation", value); }
	bool IDbRotatedDimension.JogSymbolOn { get => Get<bool>("JogSymbolOn"); set => Set("JogSymbolOn", value); }
	CadPoint3D IDbRotatedDimension.JogSymbolPosition { get => Get<CadPoint3D>("JogSymbolPosition"); set => Set("JogSymbolPosition", value); }
}
