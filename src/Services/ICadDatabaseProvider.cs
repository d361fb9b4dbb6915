/*
 * Public lookup that resolves a database identifier or an object identifier to a database cookie.
 * Per the contract annotations, true guarantees a non-null cookie, while false promises nothing
 * about the out value.
 */
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Services
{
    [PublicAPI]
    public interface ICadDatabaseProvider
    {
        [MustUseReturnValue]
        [ContractAnnotation("=> false; => true, database:notnull")]
        bool TryProvide(
            [NotNull]
            CadDatabaseId id,
            [CanBeNull]
            out CadDatabaseCookie? database);

        [MustUseReturnValue]
        [ContractAnnotation("=> false; => true, database:notnull")]
        bool TryProvide(
            ObjectId id,
            [CanBeNull]
            out CadDatabaseCookie? database);
    }
}
