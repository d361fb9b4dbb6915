using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="NotAllowedForThisProxyException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class NotAllowedForThisProxyException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="NotAllowedForThisProxyException" /> class.
    /// </summary>
    public NotAllowedForThisProxyException()
    {
    }
}
