/*
 * Flags naming table cell properties, one bit each, so several can be combined into one mask; the
 * composite members at the end bundle common groups. The single bits are not declared in value
 * order: MarginHorzSpacing and MarginVertSpacing (0x20000, 0x40000) come before ContentLayout
 * (0x4000).
 */
using System;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

[PublicAPI]
[Flags]
public enum CellProperty
{
    Invalid = 0,
    DataType = 0x0000_0001,
    DataFormat = 0x0000_0002,
    Rotation = 0x0000_0004,
    Scale = 0x0000_0008,
    Alignment = 0x0000_0010,
    ContentColor = 0x0000_0020,
    TextStyle = 0x0000_0040,
    TextHeight = 0x0000_0080,
    AutoScale = 0x0000_0100,
    BackgroundColor = 0x0000_0200,
    MarginLeft = 0x0000_0400,
    MarginTop = 0x0000_0800,
    MarginRight = 0x0000_1000,
    MarginBottom = 0x0000_2000,
    MarginHorzSpacing = 0x0002_0000,
    MarginVertSpacing = 0x0004_0000,
    ContentLayout = 0x0000_4000,
    MergeAll = 0x0000_8000,
    FlowDirBtoT = 0x0001_0000,
    DataTypeAndFormat = DataType | DataFormat,
    /// <summary>
    /// Content evaluates to 0x1EF. It holds every content-related bit except Alignment (0x10), and
    /// none of the margin, background or layout bits.
    /// </summary>
    Content = DataTypeAndFormat | Rotation | Scale | ContentColor | TextStyle | TextHeight | AutoScale,
    BitProperties = AutoScale
                    | MergeAll
                    | FlowDirBtoT,
    /// <summary>
    /// 0x7FFFF sets bits 0 through 18, which covers every single-bit member above.
    /// </summary>
    All = 0x0007_FFFF
}
