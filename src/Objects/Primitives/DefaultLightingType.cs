/*
 * Enumerates default lighting setups: one distant light, two distant lights, or back lighting.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

[PublicAPI]
public enum DefaultLightingType
{
    OneDistantLight,
    TwoDistantLights,
    BackLighting
}
