/*
 * Add and remove contract that MouseClickReactorRegister forwards reactors to after checking them
 * for null.
 */
#region Usings

using Galmeria.CadInterop.Reactors.MouseClickReactor;
using JetBrains.Annotations;

#endregion

namespace Galmeria.CadInterop.Services;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public interface IMouseClickReactorRegistrator
{
    void AddMouseClickReactor(IMouseClickReactor mouseClickReactor);
    void RemoveMouseClickReactor(IMouseClickReactor mouseClickReactor);
}
