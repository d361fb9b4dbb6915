/*
 * Declares an internal registry that attaches an editor context menu to a CAD object type and
 * returns a MenuDescriptor, which is later passed to RemoveMenu to detach it.
 */
#region Usings

using JetBrains.Annotations;

using Guard;


#endregion

namespace Galmeria.CadInterop.EditorContextMenu;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IEditorUIContextMenuManager
{
    #region Instance members

    [NotNull]
    MenuDescriptor AddMenu([NotNull] CadObjectDescriptor descriptor, [NotNull] IEditorUIContextMenu editorUIContextMenu);

    void RemoveMenu([NotNull] MenuDescriptor descriptor);
    #endregion
}
