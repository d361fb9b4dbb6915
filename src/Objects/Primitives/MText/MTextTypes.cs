using System;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.MText;

/// <summary>Specifies the attachment point of multiline text.</summary>
[PublicAPI]
public enum AttachmentPoint { TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter,
    /// <summary>
    /// Members take their values by position from TopLeft = 0, so BottomRight is 8 and BaseLeft is
    /// 9. Inserting or reordering a name changes the value of every member after it.
    /// </summary>
    BottomRight, BaseLeft, BaseCenter, BaseRight, BaseAlign, BottomAlign, MiddleAlign, TopAlign, BaseFit, BottomFit, MiddleFit,
    /// <summary>
    /// Continuing that count, TopFit is 19 and the last member, TopMid, is 23.
    /// </summary>
    TopFit, BaseMid, BottomMid, MiddleMid, TopMid }

/// <summary>Specifies a column type.</summary>
[PublicAPI]
public enum ColumnType { NoColumns, StaticColumns, DynamicColumns }

/// <summary>Enumeration delegate for DbMText::ExplodeFragments.</summary>
[PublicAPI]
public delegate Int32 DbMTextFragmentEnumerator(DbMTextFragment fragment);

/// <summary>Specifies the directionality of a line of text. Right-to-left text is flowed, and character widths evaluate, from
/// right to left. Regardless of flow direction, character rotation is never adjusted. Top down and bottom up directions flow
/// characters and lines vertically accordingly. ByStyle directionality is used in MTextStyle.</summary>
[PublicAPI]
public enum FlowDirection
{
    /// <summary>The flow direction is left-to-right.</summary>
    LtoR,

    /// <summary>The flow direction is right-to-left.</summary>
    RtoL,

    /// <summary>The flow direction is top-to-bottom.</summary>
    TtoB,

    /// <summary>The flow direction is bottom-to-top.</summary>
    BtoT,

    /// <summary>The flow direction is set by the style.</summary>
    ByStyle
}
