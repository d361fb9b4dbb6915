/*
 * Flags for the lock, read-only, link and modified states of a table cell; AllCellStates (0x7F) is
 * the union of all seven single bits.
 */
using System;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

[PublicAPI]
[Flags]
public enum CellState
{
    None = 0,
    ContentLocked = 0x1,
    ContentReadOnly = 0x2,
    Linked = 0x4,
    ContentModifiedAfterUpdate = 0x8,
    FormatLocked = 0x10,
    FormatReadOnly = 0x20,
    FormatModifiedAfterUpdate = 0x40,
    AllCellStates = 0x7f
}
