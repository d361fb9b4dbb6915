/*
 * Sealed, serializable exception with only a parameterless constructor, so it carries no custom
 * message.
 */
using System;
using Nanosoft.Common.CodeConventions.Attributes;
using Guard;

namespace Galmeria.CadInterop.Exceptions
{
    [Serializable]
    [PublicAPI]
    public sealed class CreateFailedException : Exception
    {
        public CreateFailedException()
        {
        }
    }
}
