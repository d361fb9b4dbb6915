using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="OutOfMemoryException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class OutOfMemoryException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="OutOfMemoryException" /> class.
    /// </summary>
    public OutOfMemoryException()
    {
    }
}
