using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// How the knots of a spline built through fit points are spaced. The numbers match the host's.
/// </summary>
[PublicAPI]
public enum KnotParametrization
{
    Chord = 0,
    SqrtChord = 1,
    Uniform = 2,
    Custom = 15,
}
