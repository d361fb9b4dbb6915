using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="NotOpenForReadException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class NotOpenForReadException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="NotOpenForReadException" /> class.
    /// </summary>
    public NotOpenForReadException()
    {
    }
}
