using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="NotOpenForWriteException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class NotOpenForWriteException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="NotOpenForWriteException" /> class.
    /// </summary>
    public NotOpenForWriteException()
    {
    }
}
