using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="NotImplementedYetException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class NotImplementedYetException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="NotImplementedYetException" /> class.
    /// </summary>
    public NotImplementedYetException()
    {
    }
}
