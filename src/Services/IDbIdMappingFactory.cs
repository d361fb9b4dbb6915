/*
 * Public contract that hands out a new mapping wrapped in a cookie.
 */
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Services
{
    [PublicAPI]
    public interface IDbIdMappingFactory
    {
        [NotNull]
        [MustUseReturnValue]
        DbIdMappingCookie New();
    }
}
