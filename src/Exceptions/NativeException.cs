using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="NativeException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class NativeException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="NativeException" /> class.
    /// </summary>
    /// <param name="message">Сообщение.</param>
    public NativeException(string message): base(message)
    {
    }
}
