using Galmeria.CadInterop.Objects.Primitives.Entries;
using Galmeria.CadInterop.Objects.Primitives.Field;
using Galmeria.CadInterop.Objects.Primitives.MText;

namespace Galmeria.CadInterop.Objects.Primitives.Dimensions;

/// <summary>
/// Base contract for all dimension entities: text placement, plane, style, block and inspection
/// data.
/// </summary>
[PublicAPI]
public interface IDbDimension : ICadDbEntity
{
    /// <summary>
    ///     Returns the text position.
    /// </summary>
    CadPoint3D TextPosition { get; set; }

    /// <summary>
    ///     Returns true if this dimension object is using the default text position.
    /// </summary>
    bool IsUsingDefaultTextPosition { get; }

    /// <summary>
    ///     Gets and Sets the normal to the plane defined by the dimension block.
    /// </summary>
    CadVector3D Normal { get; set; }

    /// <summary>
    ///     Gets and Sets the elevation of the xy plane defined by the Normal.
    /// </summary>
    double Elevation { get; set; }

    /// <summary>
    ///     Gets and sets the dimension text of this dimension object.
    ///     This is the text used in the Dimension Block. You should use the popUp
    ///     dim-style setting editor to modify the value of the prefix and suffix
    ///     applicable with this text.
    ///     This text might contain Xref in which case the text is shown
    ///     as M&lt;%&gt;. For example if the real text is Room-%&gt; then
    ///     this method will return M&lt;Room-%&gt;.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    string DimensionText { get; set; }

    /// <summary>
    ///     Gets and sets the dimension text rotation angle.
    /// </summary>
    double TextRotation { get; set; }

    /// <summary>
    ///     Gets and sets the DimStyleTableRecord that contains the dimension variable values for this dimension.
    /// </summary>
    ObjectId DimensionStyle { get; set; }

    /// <summary>
    /// The MText-style attachment and line spacing apply to the dimension text.
    /// </summary>
    AttachmentPoint TextAttachment { get; set; }

    LineSpacingStyle TextLineSpacingStyle { get; set; }

    double TextLineSpacingFactor { get; set; }

    /// <summary>
    ///     Gets and sets the horizontal rotation.
    ///     Since future versions will support more dimension orientations, new code
    ///     should use this API instead of rotation().
    /// </summary>
    double HorizontalRotation { get; set; }

    /// <summary>
    ///     Gets and sets the dimension block
    /// </summary>
    ObjectId DimBlockId { get; set; }

    /// <summary>
    ///     Gets and sets the dimension block position.
    /// </summary>
    CadPoint3D DimBlockPosition { get; set; }

    /// <summary>
    ///     Returns the dimension length.
    /// </summary>
    double Measurement { get; }

    bool IsDynamicDimension { get; set; }

    bool ArrowFirstIsFlipped { get; set; }

    bool ArrowSecondIsFlipped { get; set; }

    /// <summary>
    ///     Gets and sets if the dimension has an associated inspection object.
    /// </summary>
    bool Inspection { get; set; }

    /// <summary>
    /// Frame, label and rate describe the inspection object and apply when Inspection is set.
    /// </summary>
    int InspectionFrame { get; set; }

    [JetBrains.Annotations.NotNull]
    string InspectionLabel { get; set; }

    [JetBrains.Annotations.NotNull]
    string InspectionRate { get; set; }

    bool IsConstraintDynamic { get; set; }

    bool ShouldParticipateInOpm { get; set; }

    /// <summary>
    ///     Changes the location of the dimension line and text to the location it was manually set.
    /// </summary>
    /// <remarks>
    ///     By default a dimension's position can be dynamically adjusted to
    ///     accomodate text or arrowheads depending on the extent lines
    ///     lengths. If the text or the arrowhead would shrink the extent
    ///     lines beyond a hardcoded base line, they are moved outside of
    ///     the extent lines. The use_SetTextPosition() method forces the
    ///     dimension to be displayed using the textPosition value.
    /// </remarks>
    void UseSetTextPosition();

    /// <summary>
    ///     Enables dynamic positioning of the dimension.
    ///     By default a dimension's position can be dynamically adjusted to
    ///     accomodate text or arrowheads depending on the extent lines
    ///     lengths. If the text or the arrowhead would shrink the extent
    ///     lines beyond a hardcoded base line, they are moved outside of
    ///     the extent lines. This specifies that the dimension's position
    ///     can be adjusted in such a way.
    /// </summary>
    void UseDefaultTextPosition();

    /// <summary>
    ///     If pDimBlock is NULL, the dimension's dimension block is used;
    ///     otherwise, I must be a block table record that defines the block
    ///     BlockTableRecord for a set of graphics that make up a dimension.
    /// </summary>
    CadPlane GetPlane(Planarity planarity);

    /// <summary>
    ///     Returns the Id of the DimStyleTableRecord that defines the dimension's style.
    /// </summary>
    ObjectId GetDimstyleDataId();

    /// <summary>
    ///     Returns an instance of a subclass of
    ///     CadDbEntry that wraps this object. The returned instance is
    ///     instantiated on the heap and should be destroyed by the caller.
    /// </summary>
    [JetBrains.Annotations.MustUseReturnValue, JetBrains.Annotations.NotNull]
    CadDbEntryBase<T> NewEntry<T>()
        where T : class, IDbDimStyleTableRecord;

    /// <summary>
    ///     Sets the Id of the DimStyleTableRecord that defines the dimension's style, using the given id.
    ///     This method does not set new values into the graphics of the dimension.
    /// </summary>
    void SetDimstyleData(ObjectId newDataId);

    /// <summary>
    ///     Computes the transform from the components of the dimension to the arguments
    ///     of setDimensionBlock, and calls setDimensionBlock with the new BlockTableRecord Id
    ///     and new transform for the components.
    /// </summary>
    void RecomputeDimBlock(bool forceUpdate = true);

    /// <summary>
    ///     Calling this method causes the dimension graphics to be generated and stored in
    ///     a block table record. In addition to the normal graphics, text
    ///     markup for the dimension is also generated.
    /// </summary>
    void GenerateLayout();

    /// <summary>
    ///     Converts a double into a string using precisely the same rules
    ///     that Dimension::generateLayout() would use if the measurement
    ///     variable were &lt;&gt;.
    /// </summary>
    void FormatMeasurement(
        [JetBrains.Annotations.NotNull] out string textContentBuffer,
        double measurement,
        [JetBrains.Annotations.NotNull] string dimensionText
    );

    /// <summary>
    ///     Removes the CadDbField object that defines the text.
    /// </summary>
    void RemoveTextField();

    /// <summary>
    ///     Turns the dimension field created by using constructor to open AutoCAD markup language.
    /// </summary>
    void FieldToMText([JetBrains.Annotations.NotNull] IDbMText dimMText);

    /// <summary>
    ///     Creates the CadDbField object that defines the text.
    /// </summary>
    void FieldFromMText([JetBrains.Annotations.NotNull] IDbMText dimMText);

    /// <summary>
    /// Transform of the dimension block as placed in the drawing.
    /// </summary>
    CadMatrix3D BlockTransform();

    /// <summary>
    ///     Returns true if this dimension is constrained and is a constraint dimension.
    /// </summary>
    bool IsConstraintObject();

    /// <summary>
    /// The out flags describe the constraint and are meaningful only when the result is true.
    /// </summary>
    bool IsConstraintObject(out bool hasExpression, out bool isReferenceConstraint);
}
