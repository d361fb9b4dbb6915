/*
 * Internal add and remove registry for public IViewReactor instances; both methods require a
 * non-null reactor.
 */
using Galmeria.CadInterop.Reactors.ViewReactor;
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Services
{
  [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
  internal interface IViewReactorManager
  {
    void AddViewReactor([NotNull] IViewReactor reactor);

    void RemoveViewReactor([NotNull] IViewReactor reactor);
  }
}
