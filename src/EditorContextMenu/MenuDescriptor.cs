/*
 * Opaque handle to a registered menu that AddMenu returns and RemoveMenu takes; construction
 * rejects a zero pointer.
 */
using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.EditorContextMenu;

/// <summary>
///     Аннотация "снимка" для дескриптора.
/// </summary>
[PublicAPI]
public sealed class MenuDescriptor
{
    internal MenuDescriptor(IntPtr menuPtr)
    {
        Guard.ThrowIf.Argument.IsIntPtrZero(menuPtr);
        MenuPtr = menuPtr;
    }

    [UsedImplicitly]
    internal IntPtr MenuPtr { get; }
}
