using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="NotApplicableException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class NotApplicableException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="NotApplicableException" /> class.
    /// </summary>
    public NotApplicableException()
    {
    }
}
