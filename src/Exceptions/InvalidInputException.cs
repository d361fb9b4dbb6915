using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="InvalidInputException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class InvalidInputException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="InvalidInputException" /> class.
    /// </summary>
    public InvalidInputException()
    {
    }
}
