using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// How the line spacing of multiline text is applied. The numbers match the host's.
/// </summary>
[PublicAPI]
public enum LineSpacingStyle
{
    /// <summary>
    /// Lines are spaced at least by the factor; a taller line pushes the next one down.
    /// </summary>
    AtLeast = 1,
    /// <summary>
    /// Lines are spaced exactly by the factor, whatever their content.
    /// </summary>
    Exactly = 2,
}
