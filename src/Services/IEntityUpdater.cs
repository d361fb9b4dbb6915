/*
 * Declares one operation that updates the view of the entity with a given ObjectId.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Services
{
    [PublicAPI]
    public interface IEntityUpdater
    {
       void UpdateView(Objects.Primitives.ObjectId entityId);
    }
}
