/*
 * Casts an object to reference type T, returning null if the object is null or not a T.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop
{
    [PublicAPI]
    internal static class CliHelper
    {
        internal static T As<T>(object @object) where T : class
        {
            return @object as T;
        }
    }
}
