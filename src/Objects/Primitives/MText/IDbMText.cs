using System;
using Galmeria.CadInterop.Objects.Primitives.Field;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.MText;

/// <summary>Interface of multiline text object.</summary>
[PublicAPI]
public interface IDbMText : ICadDbEntity
{
    /// <summary>Point for alignment of the attachment point.</summary>
    CadPoint3D Location { get; set; }

    /// <summary>Unit normal vector that is orthogonal to the plane containing the multiline text.</summary>
    CadVector3D Normal { get; set; }

    /// <summary>Unit vector to the x-axis of the multiline text.</summary>
    CadVector3D Direction { get; set; }

    /// <summary>Rotation of the multiline text.</summary>
    Double Rotation { get; set; }

    /// <summary>Rectangular width of the multiline text (DMTEXT_RECT_LOCK must be set, and DMTEXT_DEF_RECT_WIDTH_LOCK
    /// must not be set).</summary>
    Double Width { get; set; }

    /// <summary>Distance from the insertion point to the top of entire text (not only the ascender, but also includes
    /// diacritical marks).</summary>
    Double Ascent { get; }

    /// <summary>Distance from the insertion point to the bottom of entire text (not only the descender, but also includes
    /// diacritical marks).</summary>
    Double Descent { get; }

    /// <summary>Style for the multiline text.</summary>
    ObjectId TextStyle { get; set; }

    /// <summary>Default text height of the multiline text. This value is used for RTF codes that do not specify a value.</summary>
    Double TextHeight { get; set; }

    /// <summary>Attachment point of the multiline text.</summary>
    AttachmentPoint Attachment { get; set; }

    /// <summary>Flow direction of the multiline text.</summary>
    FlowDirection FlowDirection { get; set; }

    /// <summary>Contents of the multiline text with RTF codes marked by { } and \P (for a return).</summary>
    [NotNull]
    String Contents { get; set; }

    /// <summary>Actual width of the multiline text. This value is calculated when the object is regenerated based on the
    /// glyph encompass (which never overruns the rectangle).</summary>
    Double ActualWidth { get; }

    /// <summary>Actual height of the multiline text. This value is calculated when the object is regenerated based on the
    /// glyph encompass (which never overruns the rectangle).</summary>
    Double ActualHeight { get; }

    /// <summary>Point of the boundary of the text, composed of four points (left-bottom, right-bottom, right-top, left-top).</summary>
    [NotNull]
    CadPoint3D[] BoundingPoints { get; }

    /// <summary>Line space style for the text.</summary>
    LineSpacingStyle LineSpacingStyle { get; set; }

    /// <summary>Height factor to line space. The text height multiplied by this factor determines the distance between lines.
    /// Default: 1.0. Range: 0.25 - 4.0.</summary>
    Double LineSpacingFactor { get; set; }

    /// <summary>Enables the background mask for the multiline text.</summary>
    Boolean BackgroundFillOn { get; set; }

    /// <summary>Background mask color for the multiline text.</summary>
    Color BackgroundFillColor { get; set; }

    /// <summary>Enlargement factor of text size for the mask. This value indicates how much the area becomes larger than the
    /// entire MText. The range of the enlargement factor is 1.0 to 1.5.</summary>
    Double BackgroundScaleFactor { get; set; }

    /// <summary>True if the use of the background color is specified.</summary>
    Boolean UseBackgroundColorOn { get; set; }

    /// <summary>Column type of the multiline text.</summary>
    ColumnType ColumnType { get; set; }

    /// <summary>Automatically adjusts the column height to fit the text. Valid when the column type is
    /// DMTEXT_COLUMN_DYNAMIC.</summary>
    Boolean ColumnAutoHeight { get; set; }

    /// <summary>Column count (valid for a static column). Range: 1 - 50.</summary>
    Int32 ColumnCount { get; set; }

    /// <summary>Column width (valid for a static and dynamic column).</summary>
    Double ColumnWidth { get; set; }

    /// <summary>Column gutter width of a column (valid for a static and dynamic column).</summary>
    Double ColumnGutterWidth { get; set; }

    /// <summary>Reverses the column flow direction (valid for a static and dynamic column).</summary>
    Boolean ColumnFlowReversed { get; set; }

    /// <summary>Sets attachment point to the given one by making proper change to the text location.</summary>
    /// <param name="attachmentPoint">The new attachment point.</param>
    void SetAttachmentMovingLocation(AttachmentPoint attachmentPoint);

    /// <summary>Takes text content, containing RTF codes as input, and updates the MText object's m_contents member with proper
    /// DWFX-special encoding for use in DWFX files.</summary>
    /// <param name="content">The contents of the text.</param>
    /// <returns>The number (0-based) of the character at which the (first) error in the contents was detected.</returns>
    Int32 SetContentsRtf([NotNull] String content);

    /// <summary>This method explodes the multiline text into subentities (text and fractions) by enumerating the fragments
    /// included in the multiline text.</summary>
    /// <param name="fragmentEnumerator">Enumerator method to be called for each fragment.</param>
    /// <param name="ctxt">WorldDraw context.</param>
    void ExplodeFragments([NotNull] DbMTextFragmentEnumerator fragmentEnumerator, [CanBeNull] IGiWorldDraw? ctxt = null);

    /// <summary>Sets the field pointer for the prop and returns the old field ObjectId.</summary>
    /// <param name="pszPropName">IDbField property name: #FIELD_CODE, #FIELD_VALUE, #SOFT_UPDATE, #EVAL_GRAPH, #DISABLE_TRANSMATTE.</param>
    /// <param name="field">The new field value.</param>
    /// <returns>The id of the old IDbField object.</returns>
    ObjectId SetField([NotNull] String pszPropName, [NotNull] IDbField field);

    /// <summary>Clears the field pointer by given id.</summary>
    /// <param name="fieldId">The field id to remove.</param>
    void RemoveField(ObjectId fieldId);

    /// <summary>Clears the field pointer by given property name and returns the old field ObjectId.</summary>
    /// <param name="pszPropName">IDbField property name: #FIELD_CODE, #FIELD_VALUE, #SOFT_UPDATE, #EVAL_GRAPH, #DISABLE_TRANSMATTE.</param>
    /// <returns>The id of the old IDbField object.</returns>
    ObjectId RemoveField([NotNull] String pszPropName);

    /// <summary>Converts the fields in MText to normal text.</summary>
    void ConvertFieldToText();

    /// <summary>Sets dynamic column properties.</summary>
    /// <param name="width">Column width (valid for static and dynamic column).</param>
    /// <param name="gutter">Column gutter width (valid for static and dynamic column).</param>
    /// <param name="autoHeight">Auto height (valid for dynamic columns).</param>
    void SetDynamicColumns(Double width, Double gutter, Boolean autoHeight);

    /// <summary>Sets static column properties.</summary>
    /// <param name="width">Column width (valid for static and dynamic column).</param>
    /// <param name="gutter">Column gutter width (valid for static and dynamic column).</param>
    /// <param name="count">Column count. Range: 1 - 50 (valid for static columns).</param>
    void SetStaticColumns(Double width, Double gutter, Int32 count);

    /// <summary>Gets the column height at the given column.</summary>
    /// <param name="column">The column number.</param>
    /// <returns>The height (valid for static and dynamic column).</returns>
    Double GetColumnHeight(Int32 column);

    /// <summary>Sets the column height at the given column.</summary>
    /// <param name="column">The column number.</param>
    /// <param name="height">The height (valid for static and dynamic column).</param>
    void SetColumnHeight(Int32 column, Double height);

    /// <summary>Only works if called on an object that has not been added to the database yet; or if it's been erased and
    /// undone (wblocked).</summary>
    /// <param name="plane">The plane of the multiline text.</param>
    /// <param name="type">The planarity of the multiline text object.</param>
    void GetPlane(out CadPlane plane, out Planarity type);
}
