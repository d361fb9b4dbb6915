using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="DuplicateRecordNameException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class DuplicateRecordNameException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="DuplicateRecordNameException" /> class.
    /// </summary>
    public DuplicateRecordNameException()
    {
    }
}
