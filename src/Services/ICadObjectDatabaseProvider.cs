/*
 * Declares the lookup that maps an object id to the CAD database holding it; callers must use the
 * non-null result.
 */
using Galmeria.CadInterop.Context;
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Services
{
    [PublicAPI]
    public interface ICadObjectDatabaseProvider : ICadContextExecutable
    {
        [NotNull]
        [MustUseReturnValue]
        ICadDatabase GetDatabaseFor(ObjectId id);
    }
}
