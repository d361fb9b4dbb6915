/*
 * Holds the settings a detail view style applies: identifier text, arrow symbols, boundary,
 * connection and border lines, the view label, and the ModelEdge mode. Each line group has its own
 * weight, color and line-type id, and referenced text styles, symbols and line types are stored as
 * ObjectId values rather than as objects.
 */
using Galmeria.CadInterop.Objects.Primitives.Field;
using Galmeria.CadInterop.Objects.Primitives.MText;
using Galmeria.CadInterop.Objects.Primitives.ModelDocViewStyle;

namespace Galmeria.CadInterop.Objects.Primitives.DetailSymbol;

/// <summary>
///     An AcDbDetailViewStyle object can be created with the ObjectDBX method CreateInstance().
///     The default constructor Create() has been deprecated.
/// </summary>
[PublicAPI]
public interface IDbDetailViewStyle : IDbModelDocViewStyle
{
    ObjectId IdentifierStyleId { get; set; }

    Color IdentifierColor { get; set; }

    double IdentifierHeight { get; set; }

    double IdentifierOffset { get; set; }

    /// <summary>
    /// Where the identifier sits relative to the boundary, with or without a leader.
    /// </summary>
    IdentifierPlacement IdentifierPlacement { get; set; }

    ObjectId ArrowSymbolId { get; set; }

    Color ArrowSymbolColor { get; set; }

    double ArrowSymbolSize { get; set; }

    bool ShowArrows { get; set; }

    LineWeight BoundaryLineWeight { get; set; }

    Color BoundaryLineColor { get; set; }

    ObjectId BoundaryLineTypeId { get; set; }

    LineWeight ConnectionLineWeight { get; set; }

    Color ConnectionLineColor { get; set; }

    ObjectId ConnectionLineTypeId { get; set; }

    ObjectId ViewLabelTextStyleId { get; set; }

    Color ViewLabelTextColor { get; set; }

    double ViewLabelTextHeight { get; set; }

    double ViewLabelOffset { get; set; }

    AttachmentPoint ViewLabelAttachment { get; set; }

    TextAlignment ViewLabelAlignment { get; set; }

    /// <summary>
    /// The pattern has no setter here; it is written through SetViewLabelPattern, and
    /// GetViewLabelPattern also returns the attached field, which may be null.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    string ViewLabelPattern { get; }

    [JetBrains.Annotations.NotNull]
    string GetViewLabelPattern([CanBeNull] out IDbField field);

    void SetViewLabelPattern([JetBrains.Annotations.NotNull] string pattern, [CanBeNull] IDbField field = null);

    bool ShowViewLabel { get; set; }

    ModelEdge ModelEdge { get; set; }

    LineWeight BorderLineWeight { get; set; }

    Color BorderLineColor { get; set; }

    ObjectId BorderLineTypeId { get; set; }
}
