using JetBrains.Annotations;

namespace Galmeria.CadInterop.EditorContextMenu;

/// <summary>
///     Аннотация "снимка" для менеджера контекстных меню.
/// </summary>
[PublicAPI]
public readonly ref struct EditorUIContextMenuManager
{
    [NotNull]
    private readonly IEditorUIContextMenuManager _editorUIContextMenuManager;

    /// <summary>
    /// The struct is a short-lived view over the manager and is only built inside the interop
    /// layer.
    /// </summary>
    internal EditorUIContextMenuManager([NotNull] IEditorUIContextMenuManager editorUIContextMenuManager)
    {
        Guard.ThrowIf.Argument.IsNull(editorUIContextMenuManager);
        _editorUIContextMenuManager = editorUIContextMenuManager;
    }

    /// <summary>
    ///     Добавить контекстное меню.
    /// </summary>
    /// <param name="descriptor">Тип перехватываемого объекта.</param>
    /// <param name="editorUIContextMenu">Объект меню.</param>
    /// <returns>
    ///     Дескриптор меню.
    /// </returns>
    [NotNull]
    public MenuDescriptor AddMenu([NotNull] CadObjectDescriptor descriptor, [NotNull] IEditorUIContextMenu editorUIContextMenu)
    {
        Guard.ThrowIf.Argument.IsNull(editorUIContextMenu);
        Guard.ThrowIf.Argument.IsNull(descriptor);
        // The returned descriptor is the only handle for later removal; callers must keep it to
        // call RemoveMenu.
        return _editorUIContextMenuManager.AddMenu(descriptor, editorUIContextMenu);
    }

    /// <summary>
    ///     Удалить контекстное меню.
    /// </summary>
    /// <param name="descriptor">Дескриптор меню.</param>
    public void RemoveMenu([NotNull] MenuDescriptor descriptor)
    {
        Guard.ThrowIf.Argument.IsNull(descriptor);
        _editorUIContextMenuManager.RemoveMenu(descriptor);
    }

    /// <summary>
    /// Nothing is owned here, but the method is kept so this view matches the other ref struct
    /// views that do release resources.
    /// </summary>
    internal void Dispose()
    {
    }
}
