/*
 * Wraps an immutable list of selection items and provides a builder. The builder gathers ids,
 * optionally each with a graphics marker, and then merges entries that share an id into a single
 * item. Each builder can be used only once: merging drops its list, so any later Add or merge call
 * fails the field null check.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Nanosoft.Collections.WriteProtected.Constant.List;
using Nanosoft.Common.CodeConventions.Attributes;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Набор выбора.
/// </summary>
[PublicAPI]
[ValueType]
public readonly struct SelectionSet
{
    public static SelectionSet Empty => new(ConstantList<SelectionItem>.Empty);

    public SelectionSet(ConstantList<SelectionItem> items)
    {
        // Rejects a default ConstantList whose IsValid is false, so Items is always usable.
        ThrowIf.Argument.IsStructNotInitialized(items.IsValid);
        Items = items;
    }

    public SelectionSet([NotNull] IEnumerable<ObjectId> ids)
    {
        ThrowIf.Argument.IsNull(ids);
        // Each id becomes a whole-object item; duplicate ids stay as separate items here, unlike
        // in the builder's merge.
        Items = ids.ToConstantList(id => new SelectionItem(id));
    }

    public ConstantList<SelectionItem> Items { get; }

    public SelectedObjectIdsCollection Ids => new(this);

    /// <summary>
    /// Билдер.
    /// </summary>
    public sealed class Builder
    {
        [CanBeNull] private List<SelectionItem> _items;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="capacity">Вместимость.</param>
        public Builder(int capacity = 0)
        {
            ThrowIf.Argument.Negative(capacity);
            _items = new List<SelectionItem>(capacity);
        }

        /// <summary>
        /// Добавить объект <see cref="SelectionItem"/>.
        /// </summary>
        /// <param name="id">Элемент набора выбора.</param>
        [UsedImplicitly]
        public void Add(ObjectId id)
        {
            ThrowIf.Field.IsNull(_items);
            _items.Add(new SelectionItem(id));
        }

        /// <summary>
        /// Добавить объект <see cref="SelectionItem"/>.
        /// </summary>
        /// <param name="id">Элемент набора выбора.</param>
        /// <param name="gsMarker">Указатель подобъекта.</param>
        [UsedImplicitly]
        public void Add(ObjectId id, GsMarker gsMarker)
        {
            ThrowIf.Field.IsNull(_items);
            // Stores a one-step path from the object itself with the marker, so a later merge can
            // collect several markers for the same id.
            _items.Add(new SelectionItem(
                id,
                new[]
                {
                    new FullSubentityPath(new[] { id }, SubentityType.Class, gsMarker),
                }.ToConstantList()));
        }

        /// <summary>
        /// Добавить <see cref="SelectionSet"/> к <see cref="Builder"/>.
        /// </summary>
        [UsedImplicitly]
        public SelectionSet MergeToSelectionSet()
        {
            ThrowIf.Field.IsNull(_items);
            var selectionItems = ConstantList.CreateBuilder<SelectionItem>();

            // GroupBy keeps the groups in the order in which each id first appears.
            foreach (var selectionItemGroup in _items.GroupBy(i => i.Id))
            {
                // A whole-object entry for an id wins over its subentity entries: adding (A) and
                // (A, m1) gives one item for A with no paths.
                if (selectionItemGroup.Any(i => i.SubentityPaths.IsEmpty))
                {
                    selectionItems.Add(new SelectionItem(selectionItemGroup.Key));
                    continue;
                }

                // Otherwise the paths of the group are joined in insertion order: (B, m1) and (B,
                // m2) give one item for B with two paths.
                var pathsBuilder = ConstantList.CreateBuilder<FullSubentityPath>();
                foreach (var selectionItem in selectionItemGroup)
                {
                    pathsBuilder.AddRange(selectionItem.SubentityPaths.AsEnumerable());
                }

                selectionItems.Add(new SelectionItem(selectionItemGroup.Key, pathsBuilder.MoveToConstant()));
            }

            _items = null;

            return new(selectionItems.MoveToConstant());
        }
    }
}
