using System;
using JetBrains.Annotations;
using Nanosoft.Scaffolding;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Объект, который включает и отключает запись в undo транзакции.
/// </summary>
public sealed class UndoRecordingCookie : Disposable
{
    /// <summary>
    /// Действие, которое нужно выполнить для включения записи в undo транзакции.
    /// </summary>
    [CanBeNull]
    private readonly Action? _enableUndoRecordingAction;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="database">Интерфейс достпуа к контейнеру сущностей БД.</param>
    internal UndoRecordingCookie([NotNull] ICadDatabase database)
    {
        ThrowIf.Argument.IsNull(database);
        // A true argument disables recording; a false result means nothing changed and nothing is
        // restored on dispose.
        if (database.TryDisableUndoRecording(true))
        {
            _enableUndoRecordingAction = () => database.TryDisableUndoRecording(false);
        }
    }

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="controller">Контроллер пользовательского объекта библиотеки.</param>
    internal UndoRecordingCookie([NotNull] Objects.CustomObjects.IDbObjectController controller)
    {
        ThrowIf.Argument.IsNull(controller);
        if (controller.TryDisableUndoRecording(true))
        {
            _enableUndoRecordingAction = () => controller.TryDisableUndoRecording(false);
        }
    }

    /// <inheritdoc />
    protected override void FreeManagedResources()
    {
        // Restores recording in the managed step, so it runs on explicit Dispose; a missed Dispose
        // leaves recording off.
        _enableUndoRecordingAction?.Invoke();
    }
}
