using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="LockViolationException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class LockViolationException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="LockViolationException" /> class.
    /// </summary>
    public LockViolationException()
    {
    }
}
