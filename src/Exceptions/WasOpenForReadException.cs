using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="WasOpenForReadException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class WasOpenForReadException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="WasOpenForReadException" /> class.
    /// </summary>
    public WasOpenForReadException()
    {

    }
}
