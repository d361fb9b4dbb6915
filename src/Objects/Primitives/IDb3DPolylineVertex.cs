using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Представляет одну из вершин любой 3d-полилинии.
/// </summary>
[PublicAPI]
public interface IDb3DPolylineVertex : IDbVertex
{
    /// <summary>
    /// Задает или возвращает тип вершины.
    /// </summary>
    Vertex3DType VertexType { get; set; }
    /// <summary>
    /// Задает или возвращает положение вершины полилинии.
    /// </summary>
    CadPoint3D Position { get; set; }
}
