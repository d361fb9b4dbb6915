using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.MText;

/// <summary>Tool for creation of multiline text objects.</summary>
[PublicAPI]
public interface IMTextCreator
{
    /// <summary>Tries to create the text contents. The method is not thread safe, because it works with formatter objects
    /// stored as one static field. It is assumed that this method will be used from one thread.</summary>
    /// <param name="textData">Structure containing the information describing the text.</param>
    /// <returns>The text contents or null on failure.</returns>
    [CanBeNull]
    MTextCookie? TryCreate([NotNull] MTextData textData);
}
