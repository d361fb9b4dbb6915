using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="InvalidIndexException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class InvalidIndexException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="InvalidIndexException" /> class.
    /// </summary>
    public InvalidIndexException()
    {
    }
}
