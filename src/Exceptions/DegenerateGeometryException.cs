using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.Exceptions;

/// <summary>
///     Класс исключения <see cref="DegenerateGeometryException" />
/// </summary>
[Serializable]
[PublicAPI]
public sealed class DegenerateGeometryException: Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="DegenerateGeometryException" /> class.
    /// </summary>
    public DegenerateGeometryException()
    {
    }
}
