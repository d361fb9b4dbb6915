using System;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.Hatch;

/// <summary>Interface of hatch object.</summary>
[PublicAPI]
public interface IDbHatch : ICadDbEntity
{
    /// <summary>The hatch's elevation (i.e., offset normal to the extrusion direction).</summary>
    Double Elevation { get; set; }

    /// <summary>Extrusion direction.</summary>
    CadVector3D Normal { get; set; }

    /// <summary>Color to use for the background of pattern hatches.</summary>
    Color BackgroundColor { get; set; }

    /// <summary>Number of boundary loops that define this hatch.</summary>
    Int32 NumLoops { get; }

    /// <summary>The hatch object type.</summary>
    HatchObjectType HatchObjectType { get; set; }

    /// <summary>True if this is a gradient hatch object.</summary>
    Boolean IsGradient { get; }

    /// <summary>True if this is a pattern hatch object.</summary>
    Boolean IsHatch { get; }

    /// <summary>Type of gradient pattern used.</summary>
    GradientPatternType GradientType { get; }

    /// <summary>Name to use for the gradient pattern (for example, LINEAR).</summary>
    [NotNull]
    String GradientName { get; }

    /// <summary>Angle to use for the "angle" parameter of GeCurveRendering.RenderGradientFill().</summary>
    Double GradientAngle { get; set; }

    /// <summary>True if only one color is used when creating the gradient.</summary>
    Boolean GradientOneColorMode { get; set; }

    /// <summary>Some observations (not yet confirmed): this controls the "hue" of the gradient. Ranges from 0.0 to 1.0
    /// (where 0.0 is so light that the gradient is invisible, and 1.0 results in an almost unifomly colored fill
    /// using the color that represents the mid-tone of the gradient). Is not used when not GradientType is not
    /// HatchGradientTypes.GradientUserDefined.</summary>
    Single ShadeTintValue { get; set; }

    /// <summary>Some observations (not yet confirmed): this controls the relative positioning between the two or
    /// three (if three-tone) tones used in the gradient. Is not used when not GradientType is not
    /// HatchGradientTypes.GradientUserDefined.</summary>
    Single GradientShift { get; set; }

    /// <summary>Type of pattern fill.</summary>
    HatchPatternType PatternType { get; }

    /// <summary>Name to use for the pattern fill. If "SOLID", causes a solid fill. Otherwise, The pattern name can refer to
    /// a user-defined geometric pattern from an ePattern-defined hatch or another standard pattern (such as ANGLE, ANSI32,
    /// Corrugated_round-met, ESCHER or YIN).</summary>
    [NotNull]
    String PatternName { get; }

    /// <summary>Stepwise angle for offsetting the start of a user-defined pattern after each step (or 0.0). Used only when
    /// IsUserDefinedPatternType is true.</summary>
    Double PatternAngle { get; set; }

    /// <summary>Stepwise spacing for offsetting the start of a user-defined pattern after each step (or 0.0). Used only when
    /// IsUserDefinedPatternType is true.</summary>
    Double PatternSpace { get; set; }

    /// <summary>Scale or spacing to use when rendering a previously defined hatch pattern or a user-defined pattern.</summary>
    Double PatternScale { get; set; }

    /// <summary>True if the same pattern is made twice within a square area (where the second instance is rotated 90% to the
    /// first instance). Used only when IsUserDefinedPatternType is true.</summary>
    Boolean PatternDouble { get; set; }

    /// <summary>Number of user-defined patterns defined within this pattern. If the IsAssociativte is not set, this value
    /// must be zero (0).</summary>
    Int32 NumPatternDefinitions { get; }

    /// <summary>Type of hatching, used only when IsGradient is false.</summary>
    HatchStyle HatchStyle { get; set; }

    /// <summary>Number of user-defined pattern lines stored, only if the IsAssociative flag is true. If the IsAssociative is
    /// false, this must be zero.</summary>
    Int32 NumHatchLines { get; }

    /// <summary>True if this hatch is filled with a solid pattern.</summary>
    Boolean IsSolidFill { get; }

    /// <summary>Area contained by the hatch.</summary>
    Double Area { get; }

    /// <summary>Position in World Coordinate System (WCS) for a hatch using ePattern with an "aligned" HatchPatternIndex.</summary>
    CadPoint2D OriginPoint { get; set; }

    /// <summary>Returns the type of loop at <paramref name="loopIndex"/>.</summary>
    /// <param name="loopIndex">The loop number. It must be between 0 (zero) and NumLoops-1.</param>
    /// <returns>The type of loop: polyline, outermost, derived or textbox.</returns>
    Int32 LoopTypeAt(Int32 loopIndex);

    /// <summary>Get the 2D edges of the loop at <paramref name="loopIndex"/>.</summary>
    /// <param name="loopIndex">The loop number. It must be between 0 (zero) and NumLoops-1.</param>
    /// <returns>The 2D primitive data.</returns>
    [NotNull]
    IGeCurve2D[] GetLoopAt(Int32 loopIndex);

    /// <summary>
    /// Polyline form of the loop at loopIndex, which again must lie between 0 and NumLoops-1. Both
    /// out arrays are annotated as never null. Vertices and bulges are parallel arrays with one
    /// bulge per vertex. A bulge of 0 gives a straight segment and 1 gives a half circle.
    /// </summary>
    void GetLoopAt(Int32 loopIndex, [NotNull] out CadPoint2D[] vertices, [NotNull] out Double[] bulges);

    /// <summary>Add a 2D loop. The loop is added by default to the end of the loop list, unless iCurveLoopIndex is specified.
    /// The HatchPattern is automatically resized to make space for the new boundary.</summary>
    /// <param name="loopType">Defines the type of loop to be added.</param>
    /// <param name="edgePtrs">An array of pointers to DbCurve2d objects. The DbCurve2ds can be either: DbLine2ds,
    /// DbArc2ds, or DbEllipticalArc2ds.</param>
    void AppendLoop(Int32 loopType, [NotNull] IGeCurve2D[] edgePtrs);

    /// <summary>
    /// Appends a loop given as a polyline instead of curve objects, with the same loopType meaning
    /// as the other AppendLoop overloads. Vertices and bulges pair up by index, so both arrays are
    /// expected to have the same length, and neither may be null.
    /// </summary>
    void AppendLoop(Int32 loopType, [NotNull] CadPoint2D[] vertices, [NotNull] Double[] bulges);

    /// <summary>Add a 2D loop. The loop is added by default to the end of the loop list, unless iCurveLoopIndex is specified.
    /// The HatchPattern is automatically resized to make space for the new boundary.</summary>
    /// <param name="loopType">Defines the type of loop to be added.</param>
    /// <param name="dbObjIds">Array of ObjectIds of DbLine2ds, DbArc2ds, DbEllipticalArc2ds objects.</param>
    void AppendLoop(Int32 loopType, [NotNull] ObjectId[] dbObjIds);

    /// <summary>Add a 2D loop to the existing collection of loops in this hatch.</summary>
    /// <param name="loopIndex">Specifies where the new loop will be inserted. It must be greater than or equal to
    /// 0 (zero) and less then or equal to NumLoops. This method uses loopIndex modulo NumLoops+1.</param>
    /// <param name="loopType">Defines the type of loop to be added.</param>
    /// <param name="edgePtrs">An array of pointers to DbCurve2d objects. The DbCurve2ds can be either: DbLine2ds,
    /// DbArc2ds, or DbEllipticalArc2ds.</param>
    void InsertLoopAt(Int32 loopIndex, Int32 loopType, [NotNull] IGeCurve2D[] edgePtrs);

    /// <summary>
    /// Inserts a polyline-form loop at loopIndex, which is taken modulo NumLoops+1 as in the curve
    /// overload. With 3 loops, an index of 3 appends at the end and an index of 4 wraps to 0.
    /// Vertices and bulges pair up by index as in AppendLoop.
    /// </summary>
    void InsertLoopAt(Int32 loopIndex, Int32 loopType, [NotNull] CadPoint2D[] vertices, [NotNull] Double[] bulges);

    /// <summary>Add a 2D loop to the existing collection of loops in this hatch.</summary>
    /// <param name="loopIndex">Specifies where the new loop will be inserted. It must be greater than or equal to
    /// 0 (zero) and less then or equal to NumLoops. This method uses loopIndex modulo NumLoops+1.</param>
    /// <param name="loopType">Defines the type of loop to be added.</param>
    /// <param name="dbObjIds">Array of ObjectIds of DbLine2ds, DbArc2ds, DbEllipticalArc2ds objects.</param>
    void InsertLoopAt(Int32 loopIndex, Int32 loopType, [NotNull] ObjectId[] dbObjIds);

    /// <summary>Remove the loop at index loopIndex. If there is only one loop left, RmoveLoopAt will not remove that loop.</summary>
    /// <param name="loopIndex">The loop number. It must be between 0 (zero) and NumLoops-1.</param>
    void RemoveLoopAt(Int32 loopIndex);

    /// <summary>Determine whether this hatch is bound to the loop(s) used to construct the object.</summary>
    Boolean Associative();

    /// <summary>Set or clear the bound state of this hatch. This method can be used to change the bound state of an
    /// existing hatch. If the hatch is being regenerated, the bound state will be ignored. When you call
    /// SetAssociative(false), NumPatternDefinitions and NumHatchLines are set to zero (0) if they are positive.
    /// All of the loops in this hatch are made "non-persistent". When you call SetAssociative(true), however, the loops
    /// are not converted back to be "persistent".</summary>
    /// <param name="isAssociative">If true, then the hatch is associated with the loop(s). This property uses the remaining
    /// data in the object to reconstruct / regenerate this hatch. If false, then the stored definition information
    /// is used instead.</param>
    void SetAssociative(Boolean isAssociative);

    /// <summary>Get the id objects of the DBObject owner of the 2D curves that define the loop at loopIndex. This mehod is
    /// only valid if associative is true.</summary>
    /// <param name="loopIndex">The loop number. It must be between 0 (zero) and NumLoops-1.</param>
    [NotNull]
    ObjectId[] GetAssocObjIdsAt(Int32 loopIndex);

    /// <summary>Get the id objects of all DBObject owners of the 2D curves that define the loops. This mehod is
    /// only valid if associative is true.</summary>
    [NotNull]
    ObjectId[] GetAssocObjIds();

    /// <summary>Remove all of the Associative Ids.</summary>
    void RemoveAssocObjIds();

    /// <summary>Sets the color data for this gradient hatch to one of the AutoCAD-defined set of gradients.
    /// Note: ETransmit treats this method as IsSafeToCall DbObject::CheckOutDWG.</summary>
    void SetGradient(GradientPatternType gradientType, [NotNull] String gradName);

    /// <summary>Get a full list of the colors defined in this gradient. This method is allowed only when the object is a
    /// gradient pattern. The color and values array lengths are the same size.</summary>
    void GetGradientColors([NotNull] out Color[] colors, [NotNull] out Double[] values);

    /// <summary>Set the color data for this gradient hatch to a user-defined gradient.</summary>
    void SetGradientColors([NotNull] Color[] colors, [NotNull] Double[] values);

    /// <summary>Given a value between 0.0 and 1.0, evaluate the color used at this point in the gradient. This method is
    /// allowed only when the object is a gradient pattern.</summary>
    Color EvaluateGradientColorAt(Single value);

    /// <summary>Set the pattern type and pattern name of this hatch using the pattern fill routines. The pattern type can
    /// be either HatchPatternTypes.TypePredefined or HatchPatternTypes.TypeCustomDefined (but not HatchPatternTypes.TypeUserDefined).
    /// Note: this method will eliminate all associated hatch loops that were previously defined in pattern fill.
    /// This method calls PatternFillAux. If you specify HatchPatternTypes.TypeUserDefined, and the object is an
    /// associative hatch object, then PatternFillAux will use the ObjectIds of the objects that constitute the
    /// loops (boundary) of the hatch in computing the pattern. If the loops are not associative, or the hatch is a
    /// gradient hatch, then HatchPatternTypes.TypeUserSpecific is always used.</summary>
    void SetPattern(HatchPatternType patType, [NotNull] String patName);

    /// <summary>Provide smart getter access to the user-defined pattern definition for this hatch object. A hatch
    /// pattern definition consists of one or more line sets, each of which is a persistent DbLine2d defned within the
    /// normalized [0,1] WCS region of this hatch. This is only available if the hatch is a user-defined pattern hatch
    /// and the hatch object is associative.</summary>
    /// <param name="index">The zero-based line set to return data. The line set index must be less than
    /// HatchPattern.NumPatternDefinitions. No error checking is performed on the input index.</param>
    /// <param name="angle">Angle to the base line of each hatch line (0.0 indicates that the hatch line is vertical).</param>
    /// <param name="baseX">Base X coordinate of a hatch line.</param>
    /// <param name="baseY">Base Y coordinate of a hatch line.</param>
    /// <param name="offsetX">Stepwise spacing X offset between hatch lines.</param>
    /// <param name="offsetY">Stepwise spacing Y offset between hatch lines.</param>
    /// <param name="dashes">Array of single dash line type specification.
    /// [0] Length of first dash. Positive value indicates pen down, negative value indicates pen up.
    /// [i] Subsequent dash lengths. Positive value indicates pen down, negative value indicates pen up.</param>
    void GetPatternDefinitionAt(Int32 index, out Double angle, out Double baseX, out Double baseY, out Double offsetX, 
        out Double offsetY, [NotNull] out Double[] dashes);

    /// <summary>Calling EvaluateHatch is equivalent to calling DbHatch.SetPropertyMask(DbHatch.PropertyMask.HatchIsModifiedWhileTransposed)
    /// immediately after construction. For gradient objects, the "oneColorMode" parameter is well defined: 1 for the
    /// 1 color mode, 0 for normal 2 color mode. The "shift" parameter ranges from -1.0 to 1.0, and the "tintValue"
    /// parameter ranges from 0.0 to 1.0. The method is time-consuming and permits the underestimation of the number
    /// of hatch lines to be generated.</summary>
    /// <param name="bUnderestimateNumLines">True to underestimate the number of hatch lines to be generated (false by default).</param>
    void EvaluateHatch(Boolean bUnderestimateNumLines = false);

    /// <summary>This method allows access of a single hatch line defined by a start and an end point. In order to
    /// maintain compatibility of client applications when the underlying hatch implementation is changed,
    /// this value should be treated as an unsigned integer, and each DbHatch::HatchLineData value should
    /// be retreived indpendantly by calling this method repetitively.</summary>
    /// <param name="index">The zero-based index of the hatch line to recover. May range from zero through NumHatchLines-1.</param>
    /// <param name="startPt">The start point of this hatch line.</param>
    /// <param name="endPt">The end point of this hatch line.</param>
    void GetHatchLineDataAt(Int32 index, out CadPoint2D startPt, out CadPoint2D endPt);

    /// <summary>Get the data for all of the hatch lines associated with this associative hatch. Unless 
    /// DbHatch::EvaluateHatch is called, this method may return a warning value (and no data) if the client application
    /// calls GetHatchLinesData for a non-existant (not-evaluated) hatch.</summary>
    /// <param name="startPts">An array of points (the start points).</param>
    /// <param name="endPts">An array of points (the end points).</param>
    void GetHatchLinesData([NotNull] out CadPoint2D[] startPts, [NotNull] out CadPoint2D[] endPts);

    /// <summary>Specifies which parts of the hatch, if any, are modified when the object is moved and/or rotated.
    /// When calling this method, either pointX or pointY (or both) should be set to kMAXDOUBLE, in which case the
    /// corresponding hatch origin coordinate is obtained from the hatch itself.</summary>
    void ModifiedGraphics([NotNull] ICadDbEntity pObj);
}
