using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="NoDatabaseException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class NoDatabaseException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="NoDatabaseException" /> class.
    /// </summary>
    public NoDatabaseException()
    {
    }
}
