/*
 * Creates raw mappings and deletes them; the wrapping factory deletes every mapping it created
 * when it is disposed.
 */
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Services
{
    internal interface IDbIdMappingFactoryInternal
    {
        [NotNull]
        IDbIdMapping New();

        void Delete([NotNull] IDbIdMapping idMapping);
    }
}
