/*
 * Internal contract that installs an IOnIdleReactor through InitializeReactor and clears it with
 * ResetReactor, which takes no argument.
 */
using Galmeria.CadInterop.Reactors.ApplicationReactors;
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Services
{
  [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
  internal interface IOnIdleReactorRegistrator
  {
    void InitializeReactor(IOnIdleReactor onIdleReactor);

    void ResetReactor();
  }
}
