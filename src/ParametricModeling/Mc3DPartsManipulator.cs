using Galmeria.CadInterop.Objects.Primitives;

using JetBrains.Annotations;

using Guard;

namespace Galmeria.CadInterop.ParametricModeling;

/// <summary>
/// Thin wrapper over IMc3DPartsManipulator that null-checks reference arguments before delegating.
/// As a ref struct it can't be boxed, stored in a field of a class or captured by a lambda, so it
/// only lives on the stack of the caller that got it.
/// </summary>
[PublicAPI]
public readonly ref struct Mc3DPartsManipulator
{
    /// <summary>
    /// Set once in the constructor after a null check, so every member can call through it without
    /// checking.
    /// </summary>
    [NotNull]
    readonly IMc3DPartsManipulator _mc3DPartsManipulator;

    internal Mc3DPartsManipulator([NotNull] IMc3DPartsManipulator mc3DPartsManipulator)
    {
        // Checked here because a default-constructed struct would still leave this field null, and
        // nothing else guards against that.
        Guard.ThrowIf.Argument.IsNull(mc3DPartsManipulator);
        _mc3DPartsManipulator = mc3DPartsManipulator;
    }

    /// <summary>Преобразует параметрическую 3D-модель в массив байт.</summary>
    /// <param name="entityId">ID объекта 3D-модели.</param>
    /// <param name="data">Содержимое 3D-модели.</param>
    /// <param name="color">Цвет.</param>
    /// <param name="transparency">Прозрачность.</param>
    /// <param name="importResult">Результат исходного импортирования содержимого 3D-модели.</param>
    /// <returns>
    /// <see langword="true" /> - объект является параметрической 3D-моделью, <see langword="data" /> не равно
    /// <see langword="null" />; <br />
    /// <see langword="false" /> - объект не является параметрической 3D-моделью, <see langword="data" /> равно
    /// <see langword="null" />.
    /// </returns>
    [MustUseReturnValue]
    [ContractAnnotation("=> true, data : notnull; => false, data : null")]
    [ContractAnnotation("=> true, importResult : notnull; => false, importResult : null")]
    public bool Save3DPartToBytes(
        ObjectId entityId,
        out byte[]? data,
        out Color color,
        out Transparency transparency,
        out ParametricModelingImportResult? importResult) =>
        _mc3DPartsManipulator.Save3DPartToBytes(entityId, out data, out color, out transparency, out importResult);

    /// <summary>
    /// Restores a part from bytes and returns the ID of the block table record that now holds it.
    /// The data must not be null; on false, importResult is null.
    /// </summary>
    [MustUseReturnValue]
    [ContractAnnotation("=> true, importResult: notnull; => false, importResult: null")]
    public bool Restore3DPartFromBytes(
        [NotNull] byte[] data,
        out ObjectId blockTableRecordId,
        out ParametricModelingImportResult? importResult)
    {
        Guard.ThrowIf.Argument.IsNull(data);
        return _mc3DPartsManipulator.Restore3DPartFromBytes(data, out blockTableRecordId, out importResult);
    }

    /// <summary>
    /// Overload that restores into a block table record the caller already has, instead of
    /// returning a new ID.
    /// </summary>
    [MustUseReturnValue]
    [ContractAnnotation("=> true, importResult: notnull; => false, importResult: null")]
    public bool Restore3DPartFromBytes(
        [NotNull] byte[] data,
        ObjectId blockTableRecordId,
        out ParametricModelingImportResult? importResult)
    {
        Guard.ThrowIf.Argument.IsNull(data);
        return _mc3DPartsManipulator.Restore3DPartFromBytes(data, blockTableRecordId, out importResult);
    }

    /// <summary>Пытается получить содержимое переменной.</summary>
    /// <param name="blockTableRecordId">ID записи таблицы блоков.</param>
    /// <param name="variableId">ID переменной.</param>
    /// <param name="variable">Содержимое переменной.</param>
    /// <returns>
    /// <see langword="true" /> - объект является записью таблицы блоков и, переменные найдены,
    /// <see langword="variables" /> не равно <see langword="null" />;<br />
    /// <see langword="false" /> - объект не является записью таблицы блоков или переменные не найдены,
    /// <see langword="variables" /> равно <see langword="null" />.
    /// </returns>
    [MustUseReturnValue]
    [ContractAnnotation("=> true, variable : notnull; => false, variable : null")]
    public bool TryGetVariable(ObjectId blockTableRecordId, Guid variableId, out Variable? variable) =>
        _mc3DPartsManipulator.TryGetVariable(blockTableRecordId, variableId, out variable);

    /// <summary>Пытается задать новое выражение для переменной.</summary>
    /// <param name="blockTableRecordId">ID записи таблицы блоков.</param>
    /// <param name="variableId">ID переменной.</param>
    /// <param name="expression">Выражение переменной.</param>
    /// <returns>
    /// <see langword="true" /> - задано новое выражение для переменной; <br />
    /// <see langword="false" /> - новое выражение для переменной не задано, в текущем состоянии переменной содержится
    /// сообщение об ошибке.
    /// </returns>
    public bool TrySetVariableExpression(ObjectId blockTableRecordId, Guid variableId, [NotNull] string expression)
    {
        Guard.ThrowIf.Argument.IsNull(expression);
        return _mc3DPartsManipulator.TrySetVariableExpression(blockTableRecordId, variableId, expression);
    }

    /// <summary>Пытается получить содержимое плоского эскиза.</summary>
    /// <param name="sketchId">ID эскиза.</param>
    /// <param name="planarSketch">Содержимое плоского эскиза.</param>
    /// <returns>
    /// <see langword="true" /> - плоский эскиз найден, <see langword="planarSketch" /> не равно <see langword="null" />;<br />
    /// <see langword="false" /> - плоский эскиз не найден, <see langword="planarSketch" /> равно <see langword="null" />.
    /// </returns>
    [MustUseReturnValue]
    [ContractAnnotation("=> true, planarSketch : notnull; => false, planarSketch : null")]
    public bool TryGetPlanarSketch(Guid sketchId, out PlanarSketch? planarSketch) =>
        _mc3DPartsManipulator.TryGetPlanarSketch(sketchId, out planarSketch);

    /// <summary>
    /// Maps a part Guid to the drawing ObjectId by delegating the conversion.
    /// </summary>
    [MustUseReturnValue]
    public ObjectId ConvertId(Guid partId) => _mc3DPartsManipulator.ConvertId(partId);

    /// <summary>
    /// Returns the Guid of the first part found in the given block table record, as the delegate
    /// decides.
    /// </summary>
    [MustUseReturnValue]
    public Guid GetFirstMcPartIdInBlockTableRecord(ObjectId blockTableRecordId) =>
        _mc3DPartsManipulator.GetFirstMcPartIdInBlockTableRecord(blockTableRecordId);

    /// <summary>
    /// Asks the delegate to rebuild the part's content. Nothing is returned, so failures surface
    /// only as exceptions from the delegate.
    /// </summary>
    public void RebuildContent(Guid partId) => _mc3DPartsManipulator.RebuildContent(partId);

    /// <summary>Пытается преобразовать 3D-модель в полигональные сетки.</summary>
    /// <param name="partId">ID детали 3D-модели.</param>
    /// <param name="meshes">Полигональные сетки.</param>
    /// <returns>
    /// <see langword="true" /> - объект является подходящей для преобразования 3D-моделью и, 3D-модель преобразована,
    /// <see langword="meshes" /> не равно <see langword="null" />;<br />
    /// <see langword="false" /> - объект не является подходящей для преобразования 3D-моделью или 3D-модель не преобразована,
    /// <see langword="meshes" /> равно <see langword="null" />.
    /// </returns>
    [MustUseReturnValue]
    [ContractAnnotation("=> true, meshes : notnull; => false, meshes : null")]
    public bool TryConvertToMeshes(Guid partId, [ItemNotNull] out IReadOnlyList<Mesh>? meshes) =>
        _mc3DPartsManipulator.TryConvertToMeshes(partId, out meshes);

    /// <summary>Возвращает габаритный прямоугольник детали.</summary>
    /// <param name="partId">ID детали.</param>
    /// <returns>Содержит габаритный прямоугольник детали.</returns>
    [MustUseReturnValue]
    [NotNull]
    public DbExtents GetGeomExtents(Guid partId) => _mc3DPartsManipulator.GetGeomExtents(partId);

    /// <summary>Возвращает точки захвата детали.</summary>
    /// <param name="partId">ID детали.</param>
    /// <returns>Содержит точки захвата детали.</returns>
    [MustUseReturnValue]
    [NotNull]
    public CadPoint3D[] GetGripPoints(Guid partId) => _mc3DPartsManipulator.GetGripPoints(partId);

    /// <summary>Возвращает точки объектного отслеживания детали.</summary>
    /// <param name="partId">ID детали.</param>
    /// <param name="osnapMode">Режим объектного отслеживания.</param>
    /// <param name="gsSelectionMark">Гизмо-маркер.</param>
    /// <param name="pickPoint">Точка выбора.</param>
    /// <param name="lastPoint">Последняя точка.</param>
    /// <param name="viewXform">Матрица преобразования изображения.</param>
    /// <returns>Содержит точки объектного отслеживания детали.</returns>
    [MustUseReturnValue]
    [NotNull]
    public CadPoint3D[] GetOsnapPoints(
        Guid partId,
        OsnapMode osnapMode,
        GsMarker gsSelectionMark,
        CadPoint3D pickPoint,
        CadPoint3D lastPoint,
        CadMatrix3D viewXform)
    {
        // GsMarker is a reference argument and is the only one checked here. The points and matrix
        // are passed by value.
        Guard.ThrowIf.Argument.IsNull(gsSelectionMark);
        return _mc3DPartsManipulator.GetOsnapPoints(partId, osnapMode, gsSelectionMark, pickPoint, lastPoint, viewXform);
    }

    /// <summary>Пытается получить площадь поверхности детали.</summary>
    /// <param name="partId">ID детали.</param>
    /// <param name="area">Площадь поверхности.</param>
    /// <returns>
    /// <see langword="true" /> - операция успешна, <see langword="area" /> не равно 0;<br />
    /// <see langword="false" /> - операция не успешна, <see langword="area" /> равно 0.
    /// </returns>
    public bool TryGetSurfaceArea(Guid partId, out double area) => _mc3DPartsManipulator.TryGetSurfaceArea(partId, out area);

    /// <summary>
    /// Draws the part through the given world-draw context, which must not be null.
    /// </summary>
    public void WorldDraw([NotNull] IGiWorldDraw giWorldDraw, Guid partId)
    {
        Guard.ThrowIf.Argument.IsNull(giWorldDraw);
        _mc3DPartsManipulator.WorldDraw(giWorldDraw, partId);
    }

    /// <summary>
    /// Empty on purpose, since the struct owns no resources. It is internal, so only this assembly
    /// decides when a manipulator's use ends.
    /// </summary>
    internal void Dispose()
    {
    }
}
