using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives.MText;

/// <summary>
/// Информация о многострочном тексте полученном при создании.
/// </summary>
[PublicAPI]
public sealed class MTextCookie
{
    /// <summary>
    /// Флаг.
    /// </summary>
    private bool _disposed;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="mTextInternal">Интерфейс для работы с многострочным текстом из сущности.</param>
    internal MTextCookie([NotNull] IMTextInternal mTextInternal)
    {
        ThrowIf.Argument.IsNull(mTextInternal);

        MTextInternal = mTextInternal;
    }

    /// <summary>
    /// Информация о многострочном тексте полученном при создании.
    /// </summary>
    [NotNull]
    internal IMTextInternal MTextInternal { get; }

    /// <summary>
    /// Бросить исключение.
    /// </summary>
    private void ThrowIfDisposed()
    {
        if (_disposed)
        {
            throw new ObjectDisposedException(GetType().FullName);
        }
    }

    /// <summary>
    /// Выдает фактическую ширину многострочного текста.
    /// </summary>
    public double ActualWidth()
    {
        ThrowIfDisposed();
        // Width is measured by the wrapped text object at call time.
        return MTextInternal.ActualWidth();
    }

    /// <summary>
    /// Выдает фактическую высоту многострочного текста.
    /// </summary>
    public double ActualHeight()
    {
        ThrowIfDisposed();
        return MTextInternal.ActualHeight();
    }

    /// <summary>
    /// Возвращает коллекцию, описывающую точки ограничения блока MTEXT.
    /// </summary>
    [NotNull]
    public IReadOnlyList<CadPoint3D> GetBoundingPoints()
    {
        ThrowIfDisposed();
        // The list comes straight from the wrapped object; this class makes no copy of it.
        return MTextInternal.GetBoundingPoints();
    }

    /// <summary>
    /// Освобождает неуправляемые ресурсы, использованные объектом.
    /// </summary>
    internal void Dispose()
    {
        // The flag is set before releasing the wrapped object, so any later call fails the check
        // instead of reaching a released object.
        _disposed = true;
        MTextInternal.Dispose();
    }
}
