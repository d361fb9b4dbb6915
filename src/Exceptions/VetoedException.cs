/*
 * Defines a sealed, serializable exception that adds no data and only the default constructor.
 */
namespace Galmeria.CadInterop.Exceptions
{
#region using...

using System;

using JetBrains.Annotations;

#endregion

[PublicAPI]
[Serializable]
public sealed class VetoedException : Exception
{
}
}
