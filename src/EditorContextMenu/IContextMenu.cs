#region Usings

using JetBrains.Annotations;

#endregion

namespace Galmeria.CadInterop.EditorContextMenu;

/// <summary>
///     Represents a context menu that gets used for drawing editors of specific database entities.
/// </summary>
/// <remarks>Wrapper around unmanaged counterpart of <c>AcEdContextMenu</c></remarks>
[PublicAPI]
public interface IContextMenu
{
    #region Instance members

    /// <summary>
    ///     Adds a menu item to this context menu.
    /// </summary>
    void AppendMenuItem(uint index, [NotNull] string label);

    /// <summary>
    ///     Adds a popup menu item to this context menu.
    /// </summary>
    [NotNull]
    IContextMenu AppendPopupMenuItem([NotNull] string label);
    #endregion
}

/// <summary>
/// Each Create call returns a new IContextMenuInternal. The caller owns it and either disposes it
/// or detaches its native handle.
/// </summary>
[UsedImplicitly]
internal interface IContextMenuFactory
{
    #region Instance members

    /// <summary>
    /// Creates a new instance of context menu
    /// </summary>
    [NotNull]
    IContextMenuInternal Create();
    #endregion
}
