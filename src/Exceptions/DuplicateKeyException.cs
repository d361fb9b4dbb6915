using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="DuplicateKeyException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class DuplicateKeyException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="DuplicateKeyException" />> class.
    /// </summary>
    public DuplicateKeyException()
    {
    }
}
