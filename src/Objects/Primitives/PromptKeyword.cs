using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A keyword offered at a prompt: what the user types (<see cref="Key"/>) and what the prompt shows beside it.
/// </summary>
[PublicAPI]
public sealed class PromptKeyword
{
    public PromptKeyword([NotNull] string key, [NotNull] string description)
    {
        Guard.ThrowIf.Argument.IsNull(key);
        Guard.ThrowIf.Argument.IsNull(description);
        Key = key;
        Description = description;
    }

    /// <summary>
    /// The word the user types to choose this keyword.
    /// </summary>
    [NotNull]
    public string Key { get; }

    /// <summary>
    /// The text shown with the key in the prompt.
    /// </summary>
    [NotNull]
    public string Description { get; }
}
