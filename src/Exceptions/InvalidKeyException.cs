using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="InvalidKeyException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class InvalidKeyException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="InvalidKeyException" /> class.
    /// </summary>
    public InvalidKeyException()
    {
    }
}
