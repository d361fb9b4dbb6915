using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="DocumentSwitchDisabledException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class DocumentSwitchDisabledException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="DocumentSwitchDisabledException" /> class.
    /// </summary>
    public DocumentSwitchDisabledException()
    {
    }
}
