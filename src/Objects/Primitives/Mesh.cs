using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A polygon mesh made from an entity: its vertices and its faces, the faces given as indices into the vertices.
/// </summary>
[PublicAPI]
public sealed class Mesh
{
    /// <summary>
    /// Made by the host's converter. The lists are kept as given; the indices are not checked against the vertex count.
    /// </summary>
    internal Mesh([NotNull] IReadOnlyList<CadPoint3D> vertices, [NotNull] IReadOnlyList<int> faces)
    {
        Guard.ThrowIf.Argument.IsNull(vertices);
        Guard.ThrowIf.Argument.IsNull(faces);
        Vertices = vertices;
        Faces = faces;
    }

    /// <summary>
    /// The vertices of the mesh.
    /// </summary>
    [NotNull]
    public IReadOnlyList<CadPoint3D> Vertices { get; }

    /// <summary>
    /// The faces, one after another: each as its vertex count followed by that many indices into <see cref="Vertices"/>.
    /// </summary>
    [NotNull]
    public IReadOnlyList<int> Faces { get; }
}
