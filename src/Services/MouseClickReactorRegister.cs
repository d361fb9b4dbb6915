/*
 * Stack-only handle that null-checks reactors and forwards registration and removal to a
 * registrator. Its constructor and Dispose are internal to the assembly.
 */
#region Usings

using Galmeria.CadInterop.Reactors.MouseClickReactor;
using JetBrains.Annotations;
using Nanosoft.Common.CodeConventions.Attributes;

using static Guard.ThrowIf;

#endregion

namespace Galmeria.CadInterop.Services;

[PublicAPI]
public ref struct MouseClickReactorRegister
{
    [NotNull]
    private readonly IMouseClickReactorRegistrator _clickReactorInternal;


    /// <summary>
    /// Being a ref struct, the register can't be boxed, stored in a class field or captured by a
    /// lambda, so callers can use it only within the scope that received it.
    /// </summary>
    [Internal]
    internal MouseClickReactorRegister([NotNull] IMouseClickReactorRegistrator clickReactorInternal)
    {
        _clickReactorInternal = clickReactorInternal;
    }


    public void Register([NotNull] IMouseClickReactor mouseClickReactor)
    {
        Argument.IsNull(mouseClickReactor);
        _clickReactorInternal.AddMouseClickReactor(mouseClickReactor);
    }

    public void Deregister([NotNull] IMouseClickReactor mouseClickReactor)
    {
        Argument.IsNull(mouseClickReactor);
        _clickReactorInternal.RemoveMouseClickReactor(mouseClickReactor);
    }


    [Internal]
    internal void Dispose()
    {
        //no unmanaged resources here. Basically, this is for the above code naming convention
    }
}
