using System;
using JetBrains.Annotations;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Обертка для потокобезопасной работы с <see cref="ISelectionSetManager"/>.
/// </summary>
[PublicAPI]
public sealed class SelectionSetManagerCookie
{
    [NotNull] private readonly ISelectionSetManager _selectionSetManager;
    /// <summary>
    /// Passed to every selection call so that the manager knows which context the request comes
    /// from.
    /// </summary>
    private readonly bool _isCadContext;
    private bool _disposed;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="selectionSetManager">Менеджер набора выбора.</param>
    /// <param name="isCadContext">Признак контекста CAD.</param>
    internal SelectionSetManagerCookie([NotNull] ISelectionSetManager selectionSetManager, bool isCadContext)
    {
        ThrowIf.Argument.IsNull(selectionSetManager);
        _selectionSetManager = selectionSetManager;
        _isCadContext = isCadContext;
    }

    /// <summary>
    /// Проверить, что объект не уничтожен и в противном случае бросить исключение.
    /// </summary>
    private void ThrowIfDisposed()
    {
        if (_disposed)
        {
            throw new ObjectDisposedException(GetType()
                .FullName);
        }
    }

    /// <summary>
    /// Освобождает неуправляемые ресурсы, использованные объектом.
    /// </summary>
    internal void Dispose()
    {
        _disposed = true;
    }

    /// <summary>
    /// Получить набор селекции.
    /// </summary>
    /// <param name="selectionSet">Набор селекции.</param>
    public void GetSelectionSet(out SelectionSet selectionSet)
    {
        ThrowIfDisposed();
        _selectionSetManager.GetSelectionSet(out selectionSet);
    }

    /// <summary>
    /// Установить набор селекции.
    /// </summary>
    /// <param name="selectionSet">Набор селекции.</param>
    public void SetSelectionSet(SelectionSet selectionSet)
    {
        ThrowIfDisposed();
        _selectionSetManager.SetSelectionSet(selectionSet);
    }

    /// <summary>
    /// Выбор сущности с выбором верхнего уровня и возможным глуюоким проникновением.
    /// </summary>
    /// <param name="prompt">Подсказка.</param>
    /// <param name="selectionItem">Данные об выбранном объекте.</param>
    [MustUseReturnValue]
    public bool SelectOneAnyLevelEntity([NotNull] string prompt, out SelectionItem selectionItem)
    {
        // The prompt is checked before disposal, so a null prompt gives an argument error even
        // after disposal.
        ThrowIf.Argument.IsNull(prompt);
        ThrowIfDisposed();
        // The true flag allows picking nested entities below the top level; the item may carry
        // subentity paths.
        return _selectionSetManager.SelectOne(prompt, _isCadContext, true, out selectionItem);
    }

    /// <summary>
    /// Выбор сущностей с выбором верхнего уровня.
    /// </summary>
    /// <param name="prompt">Подсказка.</param>
    /// <param name="objectId">Id объекта</param>
    [MustUseReturnValue]
    public bool SelectOneTopLevelEntity([NotNull] string prompt, out ObjectId objectId)
    {
        ThrowIf.Argument.IsNull(prompt);
        ThrowIfDisposed();
        // The false flag restricts the pick to top-level entities, and only the id is returned.
        if (!_selectionSetManager.SelectOne(prompt, _isCadContext, false, out var selectionItem))
        {
            // On a failed pick the id is the default value and must not be used.
            objectId = default;
            return false;
        }

        objectId = selectionItem.Id;
        return true;
    }

    /// <summary>
    /// Выбор сущностей с выбором верхнего уровня и возможным глуюоким проникновением.
    /// </summary>
    /// <param name="prompt">Подсказка.</param>
    /// <param name="allowEmpty">Разрешить пустой выделение, если true, в результате выполнения команды возможен набор выделения null</param>
    /// <param name="selectionSet">Набор выделения.</param>
    [MustUseReturnValue]
    public bool SelectManyAnyLevelEntities([NotNull] string prompt, bool allowEmpty, out SelectionSet selectionSet)
    {
        ThrowIf.Argument.IsNull(prompt);
        ThrowIfDisposed();
        // When allowEmpty is true, a successful selection may contain no objects.
        return _selectionSetManager.SelectMany(prompt, allowEmpty, _isCadContext, true, out selectionSet);
    }

    /// <summary>
    /// Выбор сущностей с выбором верхнего уровня.
    /// </summary>
    /// <param name="prompt">Подсказка.</param>
    /// <param name="allowEmpty">Разрешить пустой выделение, если true, в результате выполнения команды возможен набор выделения null.</param>
    /// <param name="objectIds">Id объекта</param>
    [MustUseReturnValue]
    public bool SelectManyTopLevelEntities([NotNull] string prompt, bool allowEmpty, out SelectedObjectIdsCollection objectIds)
    {
        ThrowIf.Argument.IsNull(prompt);
        ThrowIfDisposed();
        if (!_selectionSetManager.SelectMany(prompt, allowEmpty, _isCadContext, false, out var selectionSet))
        {
            // On failure the caller gets an empty collection instead of an unfilled struct.
            objectIds = SelectedObjectIdsCollection.Empty;
            return false;
        }

        // Only the ids are exposed, so subentity paths in the set are not visible through this
        // result.
        objectIds = selectionSet.Ids;
        return true;
    }

    /// <summary>
    /// Выделение объектов внутри прямой видимой границы указанного окна, включая объекты, которые задействованы в границе области просмотра.
    /// </summary>
    /// <param name="prompt">Подсказка.</param>
    /// <param name="allowEmpty">Разрешить пустой выделение, если true, в результате выполнения команды возможен набор выделения null.</param>
    /// <param name="selectionSet">Набор выделения.</param>
    [MustUseReturnValue]
    public bool InBoxSelection([NotNull] string prompt, bool allowEmpty, out SelectionSet selectionSet)
    {
        ThrowIf.Argument.IsNull(prompt);
        ThrowIfDisposed();
        return _selectionSetManager.InBoxSelection(prompt, allowEmpty, _isCadContext, out selectionSet);
    }

    /// <summary>
    /// Предоставляет пользователю окно-интерфейс для определения выбора высокоуровневых объектов.
    /// </summary>
    /// <param name="min">Минимальная точка окна.</param>
    /// <param name="max">Максимальная точка окна.</param>
    /// <param name="selectionSet">Набор выделения.</param>
    [MustUseReturnValue]
    public bool InWindowSelection(CadPoint3D min, CadPoint3D max, out SelectionSet selectionSet)
    {
        ThrowIfDisposed();
        return _selectionSetManager.InWindowSelection(min, max, _isCadContext, out selectionSet);
    }

    /// <summary>
    /// Предоставляет пользователю окно-интерфейс для определения выбора высокоуровневых объектов.
    /// Окно задается полигоном
    /// </summary>
    /// <param name="polygon">Набор точек формирующих окно (xy, last = first).</param>
    /// <param name="selectionSet">Набор выделения.</param>
    [MustUseReturnValue]
    public bool InWindowPolygonSelection(CadPoint3D[] polygon, out SelectionSet selectionSet)
    {
        ThrowIf.Argument.IsNull(polygon);
        ThrowIfDisposed();
        return _selectionSetManager.InWindowPolygonSelection(polygon, _isCadContext, out selectionSet);
    }

    /// <summary>
    /// Выделение по ломаной линии.
    /// </summary>
    /// <param name="fence">Набор точек ломаной линии (xy).</param>
    /// <param name="selectionSet">Набор выделения.</param>
    [MustUseReturnValue]
    public bool InFenceSelection([NotNull] CadPoint3D[] fence, out SelectionSet selectionSet)
    {
        ThrowIf.Argument.IsNull(fence);
        ThrowIfDisposed();
        return _selectionSetManager.InFenceSelection(fence, _isCadContext, out selectionSet);
    }

    /// <summary>
    /// Выделение объектов, которые попали в указанное окно или проходят через ее границы.
    /// </summary>
    /// <param name="min">Минимальная точка окна.</param>
    /// <param name="max">Максимальная точка окна.</param>
    /// <param name="selectionSet">Набор выделения.</param>
    [MustUseReturnValue]
    public bool CrossingSelection(CadPoint3D min, CadPoint3D max, out SelectionSet selectionSet)
    {
        ThrowIfDisposed();
        return _selectionSetManager.CrossingSelection(min, max, _isCadContext, out selectionSet);
    }

    /// <summary>
    /// Выделение объектов, которые попали в окно, заданное полигоном или проходят через ее границы.
    /// </summary>
    /// <param name="polygon">Набор точек формирующих окно (xy, last = first)</param>
    /// <param name="selectionSet">Набор выделения.</param>
    [MustUseReturnValue]
    public bool CrossingPolygonSelection([NotNull] CadPoint3D[] polygon, out SelectionSet selectionSet)
    {
        ThrowIf.Argument.IsNull(polygon);
        ThrowIfDisposed();
        return _selectionSetManager.CrossingPolygonSelection(polygon, _isCadContext, out selectionSet);
    }

    /// <summary>
    /// Добавить реактор выбора объектов в наборе.
    /// </summary>
    /// <param name="selectionSetReactor">Реактор.</param>
    internal void AddReactor([NotNull] Reactors.SelectionSetReactor.ISelectionSetReactor selectionSetReactor)
    {
        ThrowIf.Argument.IsNull(selectionSetReactor);
        ThrowIfDisposed();
        ((ISelectionSetManagerInternal)_selectionSetManager).AddReactor(selectionSetReactor);
    }

    /// <summary>
    /// Удалить реактор выбора объектов в наборе.
    /// </summary>
    /// <param name="selectionSetReactor">Реактор.</param>
    internal void RemoveReactor([NotNull] Reactors.SelectionSetReactor.ISelectionSetReactor selectionSetReactor)
    {
        ThrowIf.Argument.IsNull(selectionSetReactor);
        ThrowIfDisposed();
        ((ISelectionSetManagerInternal)_selectionSetManager).RemoveReactor(selectionSetReactor);
    }
}
