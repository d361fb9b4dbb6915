using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="LockChangeInProgressException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class LockChangeInProgressException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="LockChangeInProgressException" /> class.
    /// </summary>
    public LockChangeInProgressException()
    {
    }
}
