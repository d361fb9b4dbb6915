using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Объект представляет собой один из вершин любой 2D-полилинии.
/// </summary>
[PublicAPI]
public interface IDb2DVertex : IDbVertex
{
    /// <summary>
    /// Задаёт или возвращает тип вершины.
    /// </summary>
    Vertex2DType VertexType { get; set; }
    /// <summary>
    /// Задаёт или возвращает положение вершины.
    /// </summary>
    CadPoint3D Position { get; set; }
    /// <summary>
    /// Задает или возвращает начальную ширину вершины.
    /// </summary>
    double StartWidth { get; set; }
    /// <summary>
    /// Задает или возвращает конечную ширину вершины.
    /// </summary>
    double EndWidth { get; set; }
    /// <summary>
    /// Задает или возвращает кривизну сегмента, начинающегося в вершине.
    /// </summary>
    double Bulge { get; set; }
    /// <summary>
    /// Задает или возвращает идентификатор вершины.
    /// </summary>
    int VertexIdentifier { get; set; }
    /// <summary>
    /// Задает или возвращает касательную в вершине.
    /// </summary>
    double Tangent { get; set; }
    /// <summary>
    /// Используется для определения того, используются ли тангенциальные значения для сглаживания.
    /// </summary>
    /// <returns>true — если касательные значения используются для сглаживания, в противном случае false.</returns>
    bool IsTangentUsed();
    /// <summary>
    /// Настройка вершины на использование касательных значений для сглаживания.
    /// </summary>
    void UseTangent();
    /// <summary>
    /// Отключает использование касательной вершины при сглаживании.
    /// </summary>
    void IgnoreTangent();
}
