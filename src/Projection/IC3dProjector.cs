/*
 * Contract that maps meshes with their transformation instances to lists of 2D lines keyed by
 * unsigned integer.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Projection
{
    public interface IC3dProjector
    {
        [NotNull]
        [UsedImplicitly]
        IReadOnlyDictionary<uint, IReadOnlyList<VestigeLine2D>> BuildProjection([NotNull] IReadOnlyList<MeshWithTransformationInstances> meshes);
    }
}
