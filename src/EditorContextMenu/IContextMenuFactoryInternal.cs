/*
 * Internal factory contract whose single method produces a context menu and never returns null.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.EditorContextMenu;

[UsedImplicitly]
internal interface IContextMenuFactoryInternal
{
    [NotNull]
    IContextMenuInternal Create();
}
