using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="KeyNotFoundException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class KeyNotFoundException: Exception 
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="KeyNotFoundException" /> class.
    /// </summary>
    public KeyNotFoundException()
    {
    }
}
