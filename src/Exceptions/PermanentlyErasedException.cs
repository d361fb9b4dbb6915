using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="PermanentlyErasedException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class PermanentlyErasedException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="PermanentlyErasedException" /> class.
    /// </summary>
    public PermanentlyErasedException()
    {
    }
}
