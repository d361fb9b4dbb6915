using Galmeria.CadInterop.Objects.Primitives.Entries;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A type of curve with one or more vertices<br/>
/// </summary>
[PublicAPI]
public interface IDb2DPolyline : IDbCurve
{
    /// <summary>
    /// Defines the vertex fitting style applied to the polyline.
    /// </summary>
    Poly2DType PolyType { get; set; }
    double DefaultStartWidth { get; set; }
    double DefaultEndWidth { get; set; }
    /// <summary>
    /// Толщина полилинии.
    /// </summary>
    double Thickness { get; set; }
    /// <summary>
    /// Задает нормальный вектор для этой плоской полилинии.
    /// </summary>
    CadVector3D Normal { get; set; }
    /// <summary>
    /// Высота плоскости полилинии вдоль оси Z.
    /// </summary>
    double Elevation { get; set; }
    /// <summary>
    /// Converts the geometry to newValue, whereas setting PolyType only sets the property.
    /// </summary>
    void ConvertToPolyType(Poly2DType newValue);
    /// <summary>
    /// Вставляет сегмент, который замыкает полилинию, не зацикливает вершины, если полилиния уже зациклена.
    /// </summary>
    void MakeClosed();
    /// <summary>
    /// Разделяет линию при наличии сегмента, который закрывает ее.
    /// Если полилиния уже открыта, функция ничего не делает.
    /// </summary>
    void MakeOpen();
    /// <summary>
    /// Определяет, генерируется ли тип линии непрерывно по всей полилинии.
    /// </summary>
    /// <returns>true — если тип линии генерируется непрерывно по всей полилинии<br/>
    /// false — если каждый сегмент полилинии начинается и заканчивается своим рисунком типа линии.
    /// </returns>
    bool IsLineTypeGenerationOn();
    /// <summary>
    /// Включает непрерывную генерацию типа линии по всей полилинии.
    /// </summary>
    void SetLineTypeGenerationOn();
    /// <summary>
    /// Выключает непрерывную генерацию типа линии по всей полилинии.
    /// </summary>
    void SetLineTypeGenerationOff();
    /// <summary>
    /// Заменяет полилинию на последовательность ее вершин, соединенных прямыми линиями.
    /// </summary>
    void Straighten();
    /// <summary>
    /// Создает подгонку сплайна к вершинам полилинии.
    /// </summary>
    void SplineFit();
    /// <summary>
    /// Создает подгонку сплайна к вершинам полилинии.
    /// </summary>
    /// <param name="splineType">Значение перечисления, определяющее результирующий вид подгонки сплайна.</param>
    /// <param name="splineSegments">
    /// Указывает разрешение (желаемое количество сегментов)
    /// для каждого сегмента сплайна.
    /// </param>
    void SplineFit(Poly2DType splineType, short splineSegments);
    /// <summary>
    /// Создает подходящую кривую из вершин полилинии.
    /// </summary>
    void CurveFit();
    /// <summary>
    /// Создаёт новую запись вершины полилинии.
    /// </summary>
    /// <typeparam name="T">Тип вершины, реализующий <see cref="IDb2DVertex"/></typeparam>
    [NotNull][MustUseReturnValue]
    CadDbEntryBase<T> NewEntry<T>() where T : class, IDb2DVertex;
    /// <summary>
    /// Открывает объект конца последовательности вершин.
    /// </summary>
    [NotNull]
    IDbSequenceEnd OpenSequenceEnd(OpenMode openMode);
    /// <summary>
    /// Возвращает итератор для доступа к вершинам этой полилинии.
    /// </summary>
    [NotNull]
    IDbObjectEnumerable VertexIterator();
    /// <summary>
    /// Takes an owned vertex and returns its position as computed by the polyline, which can differ
    /// from the vertex's own coordinates.
    /// </summary>
    CadPoint3D VertexPosition([NotNull] IDb2DVertex vertex);
}
