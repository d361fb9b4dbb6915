using Galmeria.CadInterop.Objects.Primitives.Entries;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Represents a type of curve with one or more vertices.<br/>
/// (It is an abbreviation for three-dimensional polyline)
/// </summary>
[PublicAPI]
public interface IDb3DPolyline : IDbCurve
{
    /// <summary>
    /// Specifies or returns the enumerated constant that defines properties for this type.
    /// </summary>
    Poly2DType PolyType { get; set; }
    /// <summary>
    /// Transforms the polyline to the specified type.
    /// </summary>
    void ConvertToPolyType(Poly2DType newValue);
    /// <summary>
    /// Inserts a segment that closes the polyline. No-op if the polyline is already closed.
    /// </summary>
    void MakeClosed();
    /// <summary>
    /// Разбивает строку, если есть сегмент, который закрывает её.
    /// Если строка уже разомкнута, то функция ничего не делает.
    /// </summary>
    void MakeOpen();
    /// <summary>
    /// Converts the polyline into a sequence of its vertices connected by straight line segments.
    /// </summary>
    void Straighten();
    /// <summary>
    /// Creates a spline fit to the vertices of the polyline.
    /// </summary>
    void SplineFit();
    /// <summary>
    /// Creates a spline fit to the vertices of the polyline.
    /// </summary>
    /// <param name="splineType">The enumerated value that defines the type of the resulting spline fit.</param>
    /// <param name="splineSegments">
    /// Specifies the resolution for each segment of the spline.
    /// </param>
    void SplineFit(Poly2DType splineType, short splineSegments);
    /// <summary>
    /// Создаёт новую запись вершины полилинии.
    /// </summary>
    /// <typeparam name="T">Тип вершины, реализующий <see cref="IDb3DPolylineVertex"/></typeparam>
    [NotNull][MustUseReturnValue]
    CadDbEntryBase<T> NewEntry<T>() where T : class, IDb3DPolylineVertex;
    /// <summary>
    /// Открывает объект конца последовательности вершин.
    /// </summary>
    [NotNull]
    IDbSequenceEnd OpenSequenceEnd(OpenMode openMode);
    /// <summary>
    /// Iterator for the vertices added into the polyline (a <see cref="IDb3DPolylineVertex"/> each).
    /// </summary>
    [NotNull]
    IDbObjectEnumerable VertexIterator();
}
