using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="UnknownException" />.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class UnknownException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="UnknownException" /> class.
    /// </summary>
    /// <param name="message">Сообщение.</param>
    public UnknownException([NotNull] string message): base(message)
    {
        // The base constructor has already stored the message by the time this check runs, so a
        // null message still fails construction with the guard's exception.
        Guard.ThrowIf.Argument.IsNull(message);
    }
}
