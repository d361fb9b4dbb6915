#region Usings

using JetBrains.Annotations;

using Galmeria.CadInterop.Objects.Primitives;

#endregion

namespace Galmeria.CadInterop.EditorContextMenu;

/// <summary>
///     Defines a context-menu editor-UI ARX-app.
/// </summary>
[PublicAPI]
public interface IEditorUIContextMenu
{
    #region Instance members

    /// <summary>
    ///     Returns the commands to hook onto the main Drawing Editor's context menu.
    /// </summary>
    [NotNull]
    IContextMenu GetContextMenu(CadEnvironment cadEnvironment, [NotNull] ObjectId[] objIds);
    
    /// <summary>
    ///     Returns the commands to hook onto the main Drawing Editor's context menu with subEntities
    /// </summary>
    [NotNull]
    IContextMenu GetContextMenu(CadEnvironment cadEnvironment, [NotNull] ObjectId[] objIds,
        [NotNull, ItemNotNull] FullSubentityPath[][] fullSubentPaths);

    /// <summary>
    ///     Executes context menu command
    /// </summary>
    void OnCommand(CadEnvironment cadEnvironment, uint cmdIndex);
    #endregion
}
