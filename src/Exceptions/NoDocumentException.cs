using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="NoDocumentException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class NoDocumentException: Exception  
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="NoDocumentException" /> class.
    /// </summary>
    public NoDocumentException()
    {
    }
}
