/*
 * Creates context menus for a caller and keeps each one in a pooled list so that Dispose can
 * release them together. The list is taken from the shared pool in the constructor. Dispose first
 * disposes every tracked menu and then returns the list to the pool, so a Create after Dispose
 * would add to a list already back in the pool.
 */
using Galmeria.CadInterop.CadInteropPools;
using JetBrains.Annotations;
using System.Collections.Generic;

namespace Galmeria.CadInterop.EditorContextMenu;

/// <summary>
///     Аннотация "снимка" для контекстного меню.
/// </summary>
[PublicAPI]
public readonly ref struct ContextMenuFactory
{
    [NotNull]
    [ItemNotNull]
    private readonly List<IContextMenuInternal> _menus;
    [NotNull]
    private readonly IContextMenuFactory _contextMenuFactory;

    internal ContextMenuFactory([NotNull] IContextMenuFactory contextMenuFactory)
    {
        Guard.ThrowIf.Argument.IsNull(contextMenuFactory);
        _contextMenuFactory = contextMenuFactory;
        _menus = CadInteropListPool<IContextMenuInternal>.Instance.Get();
    }

    /// <summary>
    ///     Создать контекстное меню.
    /// </summary>
    /// <returns>
    ///     Контекстное меню.
    /// </returns>
    [NotNull]
    public IContextMenu Create()
    {
        var menu = _contextMenuFactory.Create();
        _menus.Add(menu);
        return menu;
    }

    internal void Dispose()
    {
        foreach (var menu in _menus)
        {
            menu.Dispose();
        }

        // The list goes back to the pool only after every menu in it has been disposed.
        CadInteropListPool<IContextMenuInternal>.Instance.Return(_menus);
    }
}
