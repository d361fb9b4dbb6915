using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="WasOpenForWriteException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class WasOpenForWriteException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="WasOpenForWriteException" /> class.
    /// </summary>
    public WasOpenForWriteException()
    {
    }
}
