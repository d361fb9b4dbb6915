/*
 * Enumerates what a table cell holds: nothing known, text, a block, or multiple contents.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

[PublicAPI]
public enum CellType
{
    Unknown = 0,
    Text = 1,
    Block = 2,
    MultipleContent = 3
}
