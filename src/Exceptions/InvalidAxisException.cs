using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="InvalidAxisException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class InvalidAxisException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="InvalidAxisException" />class.
    /// </summary>
    public InvalidAxisException()
    {
    }
}
