/*
 * Holds the plain data a projector takes in and returns: a mesh of 3D vertices with an integer
 * face list, an unsigned id paired with a 3D matrix, and a sequence of 2D points. The mesh
 * constructor rejects null lists through Guard before storing them, while the other types store
 * what they are given.
 */
using System.Collections.Generic;
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Projection
{
    public sealed class ProjectionMesh
    {
        public ProjectionMesh([NotNull] IReadOnlyList<CadPoint3D> vertices, [NotNull] IReadOnlyList<int> faces)
        {
            // Vertices is checked first, so if both lists are null the error names vertices.
            Guard.ThrowIf.Argument.IsNull(vertices, nameof(vertices));
            Guard.ThrowIf.Argument.IsNull(faces, nameof(faces));
            
            Vertices = vertices;
            Faces = faces;
        }

        [NotNull]
        [UsedImplicitly]
        public IReadOnlyList<CadPoint3D> Vertices { get; }

        [NotNull]
        [UsedImplicitly]
        public IReadOnlyList<int> Faces { get; }
    }

    public struct TransformationInstance
    {
        public TransformationInstance(uint id, CadMatrix3D matrix)
        {
            Id = id;
            Matrix = matrix;
        }

        [UsedImplicitly]
        public uint Id { get; }

        [UsedImplicitly]
        public CadMatrix3D Matrix { get; }
    }

    [UsedImplicitly]
    public class VestigeLine2D
    {
        public VestigeLine2D([NotNull] IReadOnlyList<CadPoint2D> points)
        {
            Points = points;
        }

        [NotNull]
        public IReadOnlyList<CadPoint2D> Points { get; }
    }
}
