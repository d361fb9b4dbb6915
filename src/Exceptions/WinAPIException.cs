using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="WinAPIException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class WinAPIException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="WinAPIException" /> class.
    /// </summary>
    /// <param name="message">Сообщение.</param>
    public WinAPIException(string message): base(message)
    {

    }
}
