/*
 * Pairs one projection mesh with the transformation instances that place it, so one geometry can
 * be projected under several matrices. The constructor stores both references as passed, so
 * neither list is copied.
 */
using System.Collections.Generic;
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Projection
{
    public sealed class MeshWithTransformationInstances
    {
        public MeshWithTransformationInstances([NotNull] ProjectionMesh mesh, [NotNull] IReadOnlyList<TransformationInstance> instances)
        {
            Mesh = mesh;
            Instances = instances;
        }

        [NotNull]
        [UsedImplicitly]
        public ProjectionMesh Mesh { get; }

        [NotNull]
        [UsedImplicitly]
        public IReadOnlyList<TransformationInstance> Instances { get; }
    }
}
