/*
 * Two-valued collision mode: no collision, or solid collision.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

[PublicAPI]
public enum CollisionType
{
    None = 0,
    Solid = 1
}
