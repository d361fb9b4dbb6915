#region Usings

using System;
using JetBrains.Annotations;

#endregion

namespace Galmeria.CadInterop.EditorContextMenu;

/// <summary>
/// Detach hands the native menu pointer over to the caller. After detaching, disposing this wrapper
/// should no longer release that menu.
/// </summary>
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IContextMenuInternal : IContextMenu, IDisposable
{
    /// <summary>
    ///     Unmanaged instance of the context menu, which is previously wrapped by this instance of <see cref="IContextMenu" />
    /// </summary>
    nuint Detach();
}
