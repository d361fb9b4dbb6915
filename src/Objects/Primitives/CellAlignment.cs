#region Usings

using System;

using JetBrains.Annotations;

#endregion

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
///     Attachment location of the Table, when the Table is inserted into the drawing
/// </summary>
[PublicAPI]
public enum CellAlignment
{
    TopLeft = 0,
    TopCenter = 1,
    TopRight = 2,
    MiddleLeft = 3,
    MiddleCenter = 4,
    MiddleRight = 5,
    BottomLeft = 6,
    BottomCenter = 7,
    BottomRight = 8,
}

/// <summary>
///     Value of FormattedValue.ContentsFlag -
///     specifies the way table cell content is stored.
///     If FormattedValue object has a content layout
///     flag set (Flow, StackedHorizontal or
///     StackedVertical), then there are multiple content items in this cell,
///     otherwise there is a single item.
/// </summary>
[PublicAPI, Flags]
public enum CellContentLayout
{
    #region Values

    /// <summary>
    /// Single bits; any of them being set means the cell holds several content items.
    /// </summary>
    Flow = 1,
    StackedHorizontal = 2,
    StackedVertical = 4,
    #endregion
}

/// <summary>
///     Determines the type of content in the cell of a table.
/// </summary>
[PublicAPI, Flags]
public enum CellContentType
{
    #region Values

    /// <summary>
    /// Unknown (0) cannot be tested with HasFlag, because HasFlag(0) is always true.
    /// </summary>
    Unknown = 0,
    Value = 1,
    Field = 2,
    Block = 4,
    #endregion
}

/// <summary>
///     The masks that are used to enable or disable different edges of a cell in a table
/// </summary>
[PublicAPI, Flags]
public enum CellEdgeMask
{
    #region Values

    /// <summary>
    /// Combine masks to select edges; for example, Top | Bottom = 5.
    /// </summary>
    TopMask = 1,
    RightMask = 2,
    BottomMask = 4,
    LeftMask = 8,
    #endregion
}

/// <summary>
///     Cell Margin specifications
/// </summary>
[PublicAPI, Flags]
public enum CellMargin
{
    #region Values

    Top = 1,
    Left = 2,
    Bottom = 4,
    Right = 8,
    /// <summary>
    /// The spacing flags sit above the four side bits: 16 and 32.
    /// </summary>
    HorzSpacing = 16,
    VertSpacing = 32,
    #endregion
}

/// <summary>
///     Specifies options to filter the retrieval of properties from cell level
/// </summary>
[PublicAPI, Flags]
public enum CellOption
{
    #region Values

    /// <summary>
    /// None (0) means properties are retrieved without inheriting the format.
    /// </summary>
    None = 0,
    InheritFormat = 1,
    #endregion
}
