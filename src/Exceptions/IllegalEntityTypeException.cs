using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="IllegalEntityTypeException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class IllegalEntityTypeException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="IllegalEntityTypeException" /> class.
    /// </summary>
    public IllegalEntityTypeException()
    {
    }
}
