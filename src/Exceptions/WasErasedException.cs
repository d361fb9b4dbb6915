using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="WasErasedException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class WasErasedException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="WasErasedException" /> class.
    /// </summary>
    public WasErasedException()
    {
    }
}
