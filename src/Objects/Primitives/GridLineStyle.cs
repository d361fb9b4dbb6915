/*
 * Chooses whether a grid line is drawn as a single or a double line.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

[PublicAPI]
public enum GridLineStyle
{
    Single,
    Double
}
