using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="InvalidDrawingException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class InvalidDrawingException: Exception 
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="InvalidDrawingException" /> class.
    /// </summary>
    public InvalidDrawingException()
    {

    }
}
