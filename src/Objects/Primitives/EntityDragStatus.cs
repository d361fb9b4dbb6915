/*
 * Marks the phase of an entity drag: start, end, or abort.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

[PublicAPI]
public enum EntityDragStatus
{
    DragStart,
    DragEnd,
    DragAbort
}
