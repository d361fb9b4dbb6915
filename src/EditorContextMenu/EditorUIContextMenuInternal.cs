/*
 * Adapts a user IEditorUIContextMenu to native calls. Each method takes an environment from the
 * provider, disposes it on return, and forwards the request. Both GetContextMenu overloads require
 * the returned menu to also implement IContextMenuInternal, throw InvalidCastException otherwise,
 * and hand back the result of Detach as a pointer value.
 */
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.EditorContextMenu;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal sealed class EditorUIContextMenuInternal
{
    [NotNull]
    private IEditorUIContextMenu _editorUIContextMenu;
    [NotNull]
    private readonly CadEnvironmentProvider _provider;

    public EditorUIContextMenuInternal([NotNull] IEditorUIContextMenu editorUIContextMenu, [NotNull] CadEnvironmentProvider provider)
    {
        _editorUIContextMenu = editorUIContextMenu;
        _provider = provider;
    }

    public UIntPtr GetContextMenu([NotNull] ObjectId[] objIds)
    {
        using var env = _provider.Provide();
        if (_editorUIContextMenu.GetContextMenu(env, objIds) is not IContextMenuInternal menu)
        {
            throw new InvalidCastException();
        }

        // The pointer from Detach is the result of this method, and the menu object itself is not
        // disposed here.
        return menu.Detach();
    }
    public UIntPtr GetContextMenu([NotNull] ObjectId[] objIds, [NotNull] [ItemNotNull] FullSubentityPath[][] fullSubentPaths)
    {
        using var env = _provider.Provide();
        if (_editorUIContextMenu.GetContextMenu(env, objIds, fullSubentPaths) is not IContextMenuInternal menu)
        {
            throw new InvalidCastException();
        }

        return menu.Detach();
    }
    public void OnCommand(uint cmdIndex)
    {
        using var env = _provider.Provide();
        _editorUIContextMenu.OnCommand(env, cmdIndex);
    }
}
