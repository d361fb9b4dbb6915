using System.Buffers;
using System.Collections.Generic;
using Galmeria.CadInterop.Objects.Primitives;
using Nanosoft.Scaffolding;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Projection
{
    /// <summary>
    /// Wraps another IC3dProjector and forwards each call to it unchanged; disposing this wrapper
    /// does nothing to the wrapped instance.
    /// </summary>
    [UsedImplicitly]
    internal sealed class C3dProjector : Disposable, IC3dProjector
    {
        [NotNull] private readonly IC3dProjector _c3dProjector;

        public C3dProjector([NotNull] IC3dProjector c3dProjector)
        {
            _c3dProjector = c3dProjector;
        }

        /// <summary>
        /// The dictionary returned is the wrapped projector's own result, not a copy.
        /// </summary>
        public IReadOnlyDictionary<uint, IReadOnlyList<VestigeLine2D>> BuildProjection(IReadOnlyList<MeshWithTransformationInstances> meshes)
        {
            return _c3dProjector.BuildProjection(meshes);
        }
    }
}
