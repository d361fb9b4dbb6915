using System.Collections.Generic;
using JetBrains.Annotations;
using Nanosoft.Common.CodeConventions.Attributes;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Коллекция <see cref="ObjectId"/> объектов, полученных в результате выбора.
/// </summary>
[PublicAPI]
[ValueType]
public readonly struct SelectedObjectIdsCollection
{
    /// <summary>
    /// When the struct is default, this holds a default selection set, so Count, IsEmpty and
    /// enumeration depend on how a default items list behaves.
    /// </summary>
    private readonly SelectionSet _selectionSet;

    /// <summary>
    /// Пустая коллекция.
    /// </summary>
    public static SelectedObjectIdsCollection Empty => default;

    /// <summary>
    /// Количество объектов в коллекции.
    /// </summary>
    public int Count => _selectionSet.Items.Count;

    /// <summary>
    /// Коллекция пуста?
    /// </summary>
    public bool IsEmpty => _selectionSet.Items.IsEmpty;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="selectionSet">Набор селекции.</param>
    public SelectedObjectIdsCollection(SelectionSet selectionSet)
    {
        _selectionSet = selectionSet;
    }

    /// <summary>
    /// Получение первого элемента из коллекции.
    /// </summary>
    public ObjectId First()
    {
        return _selectionSet.Items.First().Id;
    }

    /// <summary>
    /// Получение итератора.
    /// </summary>
    public Enumerator GetEnumerator() => new(_selectionSet);

    /// <summary>
    /// Получение списка всех элементов коллекции.
    /// </summary>
    public List<ObjectId> ToList() => _selectionSet.Items
        .Select(i => i.Id)
        .ToList();

    /// <summary>
    /// Перечислитель.
    /// </summary>
    public struct Enumerator
    {
        private Nanosoft.Collections.WriteProtected.Constant.List.ConstantList<SelectionItem>.Enumerator _enumerator;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="selectionSet">Набор селекции.</param>
        public Enumerator(SelectionSet selectionSet)
        {
            _enumerator = selectionSet.Items.GetEnumerator();
            // Current holds a placeholder until the first successful MoveNext and must not be read
            // before that.
            Current = default!;
        }

        /// <summary>
        /// Перемещение к следующему элементу коллекции.
        /// </summary>
        [UsedImplicitly]
        public bool MoveNext()
        {
            if (_enumerator.MoveNext())
            {
                Current = _enumerator.Current.Id;
                return true;
            }

            // Current is left unchanged after the end, so it still holds the last id.
            return false;
        }

        /// <summary>
        /// Текущий элемент из коллекции.
        /// </summary>
        [UsedImplicitly]
        public ObjectId Current { get; private set; }
    }
}
