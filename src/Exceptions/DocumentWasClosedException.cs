using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="DocumentWasClosedException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class DocumentWasClosedException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="DocumentWasClosedException" /> class.
    /// </summary>
    public DocumentWasClosedException()
    {
    }
}
