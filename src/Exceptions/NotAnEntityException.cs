using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="NotAnEntityException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class NotAnEntityException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="NotAnEntityException" /> class.
    /// </summary>
    public NotAnEntityException()
    {
    }
}
