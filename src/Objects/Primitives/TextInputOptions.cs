using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Options of a keyword prompt (bit flags). The bits match the host's input flags.
/// </summary>
[PublicAPI]
[Flags]
public enum TextInputOptions
{
    None = 0,
    /// <summary>
    /// An empty answer is refused and the prompt is shown again.
    /// </summary>
    NoEmptyInput = 0x1,
    /// <summary>
    /// Text that is not a keyword is accepted and returned as free input.
    /// </summary>
    AllowArbitraryInput = 0x80,
}
